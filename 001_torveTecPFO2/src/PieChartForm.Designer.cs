namespace torveTec.PFO2 {
    using System;
    using System.Collections;
    using System.Windows.Forms;
    using Charts;

    public partial class PieChartForm {
        private PieChart wdPieChart2D1;

        public PieChartForm() {
            InitializeComponent();
            m_dile = new ArrayList();
            this.wdPieChart2D1.SliceSelected += new ChangeNotifier(this.wdPieChart2D1_SliceClicked);
            this.wdPieChart2D1.SliceHovered += new ChangeHandler(this.wdPieChart2D1_MouseOver);
            this.wdPieChart2D1.Canvas.MouseLeave += new EventHandler(this.wdPieChart2D1_MouseLeave);
            this.wdPieChart2D1.DataChanged += new EventHandler(this.AutoSizeHandler);
            this.FormClosing += new FormClosingEventHandler(this.wdPieChart2D1_Closing);
        }
    }
}
