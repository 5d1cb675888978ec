using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TimeSeriesViewer
{
    /// <summary>
    /// The main window: the loaded files, the date range shown by every plot area, and the plot
    /// areas stacked in panel1. The selected plot area's tree view shows at the left.
    /// </summary>
    public class Form1 : Form
    {
        internal IContainer components;
        internal MenuStrip menuStrip1;
        internal ToolStripMenuItem fileToolStripMenuItem;
        internal ToolStripMenuItem openToolStripMenuItem;
        internal ToolStripMenuItem pageSetupToolStripMenuItem;
        internal ToolStripMenuItem printPreviewToolStripMenuItem;
        internal ToolStripMenuItem printToolStripMenuItem;
        internal DateTimePicker dateTimePicker1;
        internal DateTimePicker dateTimePicker2;
        internal Panel panel1;
        internal OpenFileDialog openFileDialog1;

        internal List<DataFile> dataFiles = new List<DataFile>();  //読み込み順。インデックスはツリーのルートノードのインデックスと一致する
        internal List<PlotArea> plotAreas = new List<PlotArea>();  //上から表示順
        internal PlotArea selectedPlotArea;
        internal BitmapPrinter bitmapPrinter;
        internal MouseButtons treeViewMouseButton;  //ツリービューで最後にクリックされたボタン

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region フォーム デザイナーで生成されたコード

        internal void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pageSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printPreviewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
            this.dateTimePicker2 = new System.Windows.Forms.DateTimePicker();
            this.panel1 = new System.Windows.Forms.Panel();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1000, 24);
            this.menuStrip1.TabIndex = 0;
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.pageSetupToolStripMenuItem,
            this.printPreviewToolStripMenuItem,
            this.printToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(36, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.openToolStripMenuItem.Text = "Open...";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // pageSetupToolStripMenuItem
            // 
            this.pageSetupToolStripMenuItem.Name = "pageSetupToolStripMenuItem";
            this.pageSetupToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.pageSetupToolStripMenuItem.Text = "Page Setup...";
            this.pageSetupToolStripMenuItem.Click += new System.EventHandler(this.pageSetupToolStripMenuItem_Click);
            // 
            // printPreviewToolStripMenuItem
            // 
            this.printPreviewToolStripMenuItem.Name = "printPreviewToolStripMenuItem";
            this.printPreviewToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.printPreviewToolStripMenuItem.Text = "Print Preview...";
            this.printPreviewToolStripMenuItem.Click += new System.EventHandler(this.printPreviewToolStripMenuItem_Click);
            // 
            // printToolStripMenuItem
            // 
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            this.printToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.printToolStripMenuItem.Text = "Print...";
            this.printToolStripMenuItem.Click += new System.EventHandler(this.printToolStripMenuItem_Click);
            // 
            // dateTimePicker1
            // 
            this.dateTimePicker1.CustomFormat = "yyyy/MM/dd HH:mm:ss";
            this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker1.Location = new System.Drawing.Point(206, 27);
            this.dateTimePicker1.Name = "dateTimePicker1";
            this.dateTimePicker1.Size = new System.Drawing.Size(160, 19);
            this.dateTimePicker1.TabIndex = 1;
            this.dateTimePicker1.ValueChanged += new System.EventHandler(this.dateTimePicker_ValueChanged);
            // 
            // dateTimePicker2
            // 
            this.dateTimePicker2.CustomFormat = "yyyy/MM/dd HH:mm:ss";
            this.dateTimePicker2.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker2.Location = new System.Drawing.Point(372, 27);
            this.dateTimePicker2.Name = "dateTimePicker2";
            this.dateTimePicker2.Size = new System.Drawing.Size(160, 19);
            this.dateTimePicker2.TabIndex = 2;
            this.dateTimePicker2.ValueChanged += new System.EventHandler(this.dateTimePicker_ValueChanged);
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.AutoScroll = true;
            this.panel1.Location = new System.Drawing.Point(200, 52);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(800, 640);
            this.panel1.TabIndex = 3;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.Multiselect = true;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1000, 692);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.dateTimePicker2);
            this.Controls.Add(this.dateTimePicker1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Form1";
            this.Text = "TimeSeriesViewer";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        public Form1()
        {
            this.InitializeComponent();
        }

        internal void Form1_Load(object sender, EventArgs e)
        {
            // PlotArea and BitmapPrinter read panel1 through Program.form1, so both are made here.
            AddPlotArea(0);
            bitmapPrinter = new BitmapPrinter();
        }

        internal void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                OpenFiles(openFileDialog1.FileNames);
            }
        }

        /// <summary>
        /// Loads each file, adds its tree to every plot area, and sets the date range to span all
        /// loaded files. A file that fails to load is reported and skipped.
        /// </summary>
        internal void OpenFiles(string[] fileNames)
        {
            foreach (string fileName in fileNames)
            {
                DataFile dataFile;
                try
                {
                    dataFile = new DataFile(fileName);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    continue;
                }
                dataFiles.Add(dataFile);
                foreach (PlotArea plotArea in plotAreas)
                {
                    plotArea.AddTreeNode(dataFile.fileNode);
                }
            }
            if (dataFiles.Count > 0)
            {
                DateTime start = dataFiles[0].dataStartTime, end = dataFiles[0].dataEndTime;
                foreach (DataFile dataFile in dataFiles)
                {
                    if (dataFile.dataStartTime < start) { start = dataFile.dataStartTime; }
                    if (dataFile.dataEndTime > end) { end = dataFile.dataEndTime; }
                }
                dateTimePicker1.Value = start;
                dateTimePicker2.Value = end;
            }
        }

        internal void dateTimePicker_ValueChanged(object sender, EventArgs e)
        {
            foreach (PlotArea plotArea in plotAreas)
            {
                if (plotArea.linePlots.Count > 0)
                {
                    plotArea.updatePlotData();
                    plotArea.updateXAxisRange();
                    plotArea.updateYAxisRange();
                    plotArea.Refresh();
                }
            }
        }

        /// <summary>
        /// Paints the plot areas beneath themselves as well. Mono's DrawToBitmap paints a control
        /// without its children, so this is where BitmapPrinter's snapshot of panel1 gets its plots.
        /// </summary>
        internal void panel1_Paint(object sender, PaintEventArgs e)
        {
            foreach (PlotArea plotArea in plotAreas)
            {
                using (Bitmap bitmap = new Bitmap(plotArea.Width, plotArea.Height))
                {
                    plotArea.DrawToBitmap(bitmap, new Rectangle(Point.Empty, plotArea.Size));
                    e.Graphics.DrawImage(bitmap, plotArea.Location);
                }
            }
        }

        internal void plotArea_MouseDown(object sender, MouseEventArgs e)
        {
            SelectPlotArea((PlotArea)sender);
        }

        internal void treeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            treeViewMouseButton = e.Button;
        }

        /// <summary>
        /// Mono's TreeView selects the clicked node when the right button is released, which would
        /// plot or unplot it; a right click only opens the tree's menu.
        /// </summary>
        internal void treeView_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            e.Cancel = e.Action == TreeViewAction.ByMouse && treeViewMouseButton == MouseButtons.Right && Control.MouseButtons == MouseButtons.None;
        }

        /// <summary>Selects a plot area: only its tree view is shown.</summary>
        internal void SelectPlotArea(PlotArea selected)
        {
            selectedPlotArea = selected;
            foreach (PlotArea plotArea in plotAreas)
            {
                plotArea.treeView.Visible = plotArea == selected;
            }
        }

        /// <summary>Stacks the plot areas in panel1 in list order.</summary>
        internal void LayoutPlotAreas()
        {
            int y = panel1.AutoScrollPosition.Y;
            foreach (PlotArea plotArea in plotAreas)
            {
                plotArea.Yposition = y;
                y += plotArea.Ysize;
            }
        }

        /// <summary>Makes a plot area at index, with the trees of every loaded file, and selects it.</summary>
        internal void AddPlotArea(int index)
        {
            PlotArea plotArea = new PlotArea(0);
            plotArea.MouseDown += new MouseEventHandler(this.plotArea_MouseDown);
            plotArea.treeView.NodeMouseClick += new TreeNodeMouseClickEventHandler(this.treeView_NodeMouseClick);
            plotArea.treeView.BeforeSelect += new TreeViewCancelEventHandler(this.treeView_BeforeSelect);
            foreach (DataFile dataFile in dataFiles)
            {
                plotArea.AddTreeNode(dataFile.fileNode);
            }
            plotAreas.Insert(index, plotArea);
            panel1.Controls.Add(plotArea);
            Controls.Add(plotArea.treeView);
            SelectPlotArea(plotArea);
            LayoutPlotAreas();
        }

        internal void InsertPlotArea()
        {
            AddPlotArea(plotAreas.IndexOf(selectedPlotArea));
        }

        internal void RemovePlotArea()
        {
            if (plotAreas.Count == 1)
            {
                return;
            }
            int index = plotAreas.IndexOf(selectedPlotArea);
            plotAreas.RemoveAt(index);
            selectedPlotArea.DisposeAll();
            SelectPlotArea(plotAreas[Math.Min(index, plotAreas.Count - 1)]);
            LayoutPlotAreas();
        }

        internal void MoveUpPlotArea()
        {
            SwapPlotArea(-1);
        }

        internal void MoveDownPlotArea()
        {
            SwapPlotArea(1);
        }

        /// <summary>Swaps the selected plot area with the one step places away, if there is one.</summary>
        internal void SwapPlotArea(int step)
        {
            int index = plotAreas.IndexOf(selectedPlotArea);
            if (index + step < 0 || index + step >= plotAreas.Count)
            {
                return;
            }
            plotAreas[index] = plotAreas[index + step];
            plotAreas[index + step] = selectedPlotArea;
            LayoutPlotAreas();
        }

        internal void pageSetupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bitmapPrinter.PageSetup();
        }

        internal void printPreviewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bitmapPrinter.Preview();
        }

        internal void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bitmapPrinter.Print();
        }
    }
}
