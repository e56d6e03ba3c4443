/*
 * Tests the program's file handling end to end: saving and loading data files with their period
 * date and password, restoring a backup through the File menu, the period-end copy, the options
 * dialog, the saved configuration and the version-1 import. Files go to the system temp folder.
 * Each dialog is driven by a timer that polls Application.OpenForms while the menu click or load
 * call runs the dialog's message loop, so these calls block until the timer has answered every
 * dialog.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using torveTec.PFO2;
using Xunit;

namespace PFO2.Tests
{
    public class ProgramTests : UiTest
    {
        static string TempFile(string name)
        {
            // Fixed names in the temp folder, so each run overwrites the previous run's file.
            return Path.Combine(Path.GetTempPath(), name);
        }

        static FinanceForm FormWithAccount(string name)
        {
            FinanceForm form = new FinanceForm();
            form.Config.PfoFolder = Path.GetTempPath();
            form.NewFile();
            CategorySelection.TransactionRow account = form.Controller.Accounts.NewAccountsRow();
            // A fixed Id lets FindById(7) find the same account after a save and reload.
            account.Id = 7;
            account.Name = name;
            account.Balance = 12.5m;
            form.Controller.Accounts.Rows.Add(account);
            return form;
        }

        [Fact]
        public void ALedgerSavedToAPfoFileLoadsBackWithItsRowsAndPeriodDate()
        {
            string path = TempFile("core-save.pfo");
            using (FinanceForm form = FormWithAccount("Bank"))
            {
                // The date string is stored under DateEntryName and comes back as FileDate
                // 2020-03-31.
                form.Document.SaveDataFile(form.Controller, path, form.Document.DateEntryName, "2020-03-31T00:00:00");
                CategorySelection copy = new CategorySelection();
                // The file is loaded into the form and also read into a separate empty ledger,
                // whose rows are then checked.
                Assert.True(form.Document.LoadDataFile(path));
                Assert.True(form.Document.ReadDataFile(copy, path));
                Assert.Equal("Bank", copy.Accounts.FindById(7).Name);
                Assert.Equal(12.5m, copy.Accounts.FindById(7).Balance);
                Assert.True(form.Document.DateLoaded);
                Assert.Equal(new System.DateTime(2020, 3, 31), form.Document.FileDate);
            }
        }

        /// <summary>Types each password into the prompt and presses OK; Cancel once they run out.</summary>
        static bool OpenWithPassword(FinanceForm form, string path, params string[] typed)
        {
            // n counts the passwords already typed. Each visible prompt gets the next one, and
            // once all are used the prompt is cancelled. For example, "wrong" alone ends in Cancel
            // and false, while "wrong" then "secret" opens on the second prompt.
            int n = 0;
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                PasswordPromptForm prompt = Application.OpenForms.OfType<PasswordPromptForm>().FirstOrDefault(p => p.Visible);
                if (prompt == null) return;
                if (n == typed.Length) { prompt.CancelButton.PerformClick(); return; }
                Ui.Field<TextBox>(prompt, "tbPassword").Text = typed[n++];
                prompt.OkButton.PerformClick();
            };
            timer.Start();
            bool opened = form.Document.LoadDataFile(path);
            timer.Dispose();
            return opened;
        }

        [Fact]
        public void APasswordProtectedFileOpensOnlyWithItsPassword()
        {
            string path = TempFile("core-password.pfo");
            using (FinanceForm form = FormWithAccount("Savings"))
            {
                form.Document.Password = "secret";
                form.Document.IsModified = true;
                form.Document.SaveDataFile(form.Controller, path, form.Document.DateEntryName, "");
                // Cleared so that opening must get the password from the prompt.
                form.Document.Password = "";
                Assert.False(OpenWithPassword(form, path, "wrong"));
                Assert.True(OpenWithPassword(form, path, "wrong", "secret"));
                // The password typed at the prompt stays on the document after it opens.
                Assert.Equal("secret", form.Document.Password);
            }
        }

        [Fact]
        public void ANewFileIsSavedWithoutThePasswordOfTheFileOpenBefore()
        {
            string path = TempFile("core-new-after-password.pfo");
            using (FinanceForm form = new FinanceForm())
            {
                form.Config.PfoFolder = Path.GetTempPath();
                // Set before NewFile, so this checks that NewFile drops it.
                form.Document.Password = "secret";
                form.NewFile();
                form.Document.SaveDataFile(form.Controller, path, form.Document.DateEntryName, "");
                // No passwords are supplied, so any prompt would be cancelled and the load would
                // fail; true means none was shown.
                Assert.True(OpenWithPassword(form, path)); // no password asked
            }
        }

        /// <summary>File > Restore, picking the backup in the Open dialog; a message box (a failed read) is closed.</summary>
        static void Restore(FinanceForm form, string path)
        {
            form.Config.BackupFolder = Path.GetTempPath();
            Application.DoEvents(); // windows closed before are gone, so none stands as the dialog's owner
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                // Copied with ToArray because closing a form changes OpenForms during the loop.
                foreach (Form open in Application.OpenForms.OfType<Form>().ToArray())
                    if (open is ShadowDialogs.MessageDialog) open.Close();
                    else if (open.Text == "Open" && open.Visible)
                    {
                        // The file-name box is picked as the first combo box with empty text.
                        open.Controls.OfType<ComboBox>().First(c => c.Text == "").Text = path;
                        open.Controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
                    }
            };
            timer.Start();
            // The click returns only after the Open dialog and any message box have been answered.
            Ui.Field<ToolStripMenuItem>(form, "mnuFileRestore").PerformClick();
            timer.Dispose();
        }

        [Fact]
        public void RestoringABackupPutsItsRowsBackUnderTheShownAccount()
        {
            string path = TempFile("core-backup.pfo");
            using (FinanceForm form = FormWithAccount("Bank"))
            {
                // Made a cash-flow account so that SelectView shows it in the cash register.
                form.Controller.Accounts.FindById(7).AccountType = (int)AccountKind.CashFlowAccount;
                form.SelectView(7);
                form.Document.SaveDataFile(form.Controller, path, form.Document.DateEntryName, "");
                // Renamed after the save, so the restored name proves the backup's rows replaced
                // the live ones.
                form.Controller.Accounts.FindById(7).Name = "Renamed";
                Restore(form, path);
                Assert.Equal("Bank", form.Controller.Accounts.FindById(7).Name);
            }
        }

        [Fact]
        public void RestoringABackupWithoutTheShownAccountShowsHomeAndEmptiesItsRegister()
        {
            string path = TempFile("core-backup-older.pfo");
            using (FinanceForm form = FormWithAccount("Bank"))
            {
                form.Controller.Accounts.FindById(7).AccountType = (int)AccountKind.CashFlowAccount;
                // Saved before Later exists, so the restored data has no account for the view
                // shown.
                form.Document.SaveDataFile(form.Controller, path, form.Document.DateEntryName, "");
                CategorySelection.TransactionRow later = form.Controller.Accounts.NewAccountsRow();
                later.Name = "Later";
                later.AccountType = (int)AccountKind.CashFlowAccount;
                form.Controller.Accounts.Rows.Add(later);
                CategorySelection.SummaryRow entry = form.Controller.Trans.NewTransRow();
                entry.AccountId = later.Id;
                entry.TrDate = System.DateTime.Today;
                form.Controller.Trans.Rows.Add(entry);
                form.SelectView(later.Id);
                Assert.Single(form.CashPanel.TCMgr.Grid.Items);

                Restore(form, path);
                // With the shown account gone, the home panel at the top is enabled.
                Assert.True(form.PanelTop.Enabled);
                Assert.Empty(form.CashPanel.TCMgr.Grid.Items); // its rows are gone: painting them would fail
            }
        }

        [Fact]
        public void PeriodEndCopyKeepsTheNextDaysRowsAndTheShownRegisterListsWhatIsLeft()
        {
            using (FinanceForm form = FormWithAccount("Bank"))
            {
                form.Controller.Accounts.FindById(7).AccountType = (int)AccountKind.CashFlowAccount;
                foreach (int day in new[] { 31, 32 }) // the period end date and the day after, at midnight as a QIF import dates them
                {
                    CategorySelection.SummaryRow entry = form.Controller.Trans.NewTransRow();
                    entry.AccountId = 7;
                    // Day 31 is 2024-03-31 and day 32 is 2024-04-01, with amounts -31 and -32.
                    entry.TrDate = new System.DateTime(2024, 3, 1).AddDays(day - 1);
                    entry.Description = "day " + day;
                    entry.Amount = -day;
                    form.Controller.Trans.Rows.Add(entry);
                }
                form.SelectView(7);
                Timer timer = new Timer { Interval = 100 };
                timer.Tick += delegate
                {
                    PeriodEndCopyForm copy = Application.OpenForms.OfType<PeriodEndCopyForm>().FirstOrDefault(f => f.Visible);
                    if (copy == null) return;
                    // Disposing the timer in its first handling tick keeps the dialog from being
                    // handled twice.
                    timer.Dispose();
                    Ui.Field<DateTimePicker>(copy, "dateTimePicker1").Value = new System.DateTime(2024, 3, 31);
                    copy.OkButton.PerformClick();
                };
                timer.Start();
                // The copy runs when the menu click returns, with the period ending 2024-03-31.
                Ui.Field<ToolStripMenuItem>(form, "mnuFilePeriodEnd").PerformClick();
                RegisterControl register = form.CashPanel.TCMgr;
                // Each register item's Quantity holds a transaction Id. The March 31 row becomes
                // the brought-forward row and April 1 stays; an Id with no row shows as "(removed
                // row)" so a mismatch is readable.
                Assert.Equal(new[] { "Balance Brought Forward", "day 32" }, register.Grid.Items.Cast<CategoryBase>()
                    .Select(n => form.Controller.Trans.FindById(n.Quantity)).Select(r => r == null ? "(removed row)" : r.Description));
                // The brought-forward row carries the -31 balance up to the period end.
                Assert.Equal(-31m, form.Controller.Trans.FindById(((CategoryBase)register.Grid.Items[0]).Quantity).Amount);
            }
        }

        [Fact]
        public void ToolsOptionsShowsAndSetsTheConfigurationAlsoWithNoDataFileOpen()
        {
            // No file is opened, so the options dialog must work without a data file.
            using (FinanceForm form = new FinanceForm())
            {
                form.Config.TxToBegin = ">To";
                string shown = null;
                Timer timer = new Timer { Interval = 100 };
                timer.Tick += delegate
                {
                    AccountRecordView options = Application.OpenForms.OfType<AccountRecordView>().FirstOrDefault();
                    if (options == null) return;
                    timer.Dispose();
                    shown = options.Tooltip;
                    options.Tooltip = "Transfer to ";
                    // With IsHidden false, the StartWithNone setting ends up false, as the last
                    // assertion checks.
                    options.IsHidden = false;
                    options.OkButton.PerformClick();
                };
                timer.Start();
                Ui.Field<ToolStripMenuItem>(form, "mnuToolsOptions").PerformClick();
                Assert.Equal(">To", shown);
                Assert.Equal("Transfer to ", form.Config.TxToBegin);
                Assert.False(form.Config.StartWithNone);
            }
        }

        [Fact]
        public void TheConfigurationIsSavedAsAnArchiveAndReadBackAtTheNextStart()
        {
            using (FinanceForm form = new FinanceForm())
            {
                form.Config.PfoFolder = "/data/pfo";
                form.Config.TxToBegin = ">Transfer to";
                form.Config.SaveConfigFile();
                // Both values are cleared, so passing assertions can only come from the saved
                // file.
                form.Config.PfoFolder = form.Config.TxToBegin = "";
                Assert.True(form.Config.ValidateConfiguration());
                Assert.Equal("/data/pfo", form.Config.PfoFolder);
                Assert.Equal(">Transfer to", form.Config.TxToBegin);
            }
        }

        [Fact]
        public void TheVersion1ImportConvertsAVersion1FileAndRefusesAnyOtherFile()
        {
            string v1 = "<PFO><ACCOUNTS><AC_ID>3</AC_ID><NAME>Bank</NAME><BALANCE>10</BALANCE></ACCOUNTS>"
                + "<TRANS><TR_ID>1</TR_ID><AC_ID>3</AC_ID><TRDATE>2004-02-01T00:00:00</TRDATE><SPEND>25.00</SPEND></TRANS></PFO>";
            MemoryStream converted = new MemoryStream();
            // In the version-1 data the TRANS row has SPEND but no RECEIVE.
            LegacyConverter.Convert(new MemoryStream(Encoding.UTF8.GetBytes(v1)), converted);
            System.Data.DataSet data = new System.Data.DataSet();
            // Rewound, so that ReadXml reads the converted data from its start.
            converted.Position = 0;
            data.ReadXml(converted);
            Assert.Equal(25.00m, (decimal)data.Tables["TRANS"].Rows[0]["SPEND"]);
            // The conversion fills in the missing RECEIVE as 0.
            Assert.Equal(0m, (decimal)data.Tables["TRANS"].Rows[0]["RECEIVE"]);

            // The start of a zip archive and an unrelated XML document are both refused with
            // LegacyFormatException.
            foreach (string other in new[] { "PK\u0003\u0004 a version 2 zip", "<x><y>1</y></x>" })
                Assert.Throws<LegacyFormatException>(() =>
                    LegacyConverter.Convert(new MemoryStream(Encoding.UTF8.GetBytes(other)), new MemoryStream()));
        }
    }
}
