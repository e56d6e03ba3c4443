/*
 * Enables visual styles and GDI text rendering, then runs FinanceForm as the main window until it
 * closes.
 */
using System;
using System.Windows.Forms;

namespace torveTec.PFO2
{
    static class Program
    {
	   /// <summary>
	   /// アプリケーションのメイン エントリ ポイントです。
	   /// </summary>
	   [STAThread]
	   static void Main()
	   {
		  Application.EnableVisualStyles();
		  Application.SetCompatibleTextRenderingDefault(false);
		  Application.Run( new FinanceForm( ) );
	   } // Main
    }
}
