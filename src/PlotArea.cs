/*
 * Shows time-series line plots on an NPlot surface, with a separate tree view of file and column
 * nodes acting as the on/off menu for each series. Selecting a leaf calls AddLinePlot, which takes
 * the first free colour from a palette and stores a LinePlot2 in linePlots under that colour's
 * string. The colour is also written into the leaf's BackColor, so tree nodes, plots and the
 * analysis menu items all find a series through the same key. The X range follows the main form's
 * two date pickers, and the Y range is refitted from the data unless yAxisRangeFixed is set. Two
 * context menus send panel insert, remove and move requests to the main form, and offer clipboard
 * export, a vector view and analyses of one series.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using NPlot;
using NPlot.Windows;

using System.Resources;

using Exocortex.DSP;


namespace TimeSeriesViewer
{
	/// <summary>
	/// Clone is shallow apart from three collections, so a clone shares its menus, tree view and
	/// the LinePlot2 objects with the original.
	/// </summary>
	public class PlotArea : NPlot.Windows.PlotSurface2D , ICloneable
	{
		/// <summary>
		/// Pixel offset of this control inside its parent; the Yposition setter keeps it and
		/// Location in step.
		/// </summary>
		internal int yPosition;
		internal int ySize;
		/// <summary>
		/// Keys are Color.ToString() of each plot's colour, values are LinePlot2; because
		/// SortedList orders by key string, GetByIndex follows colour-name order, not the order
		/// plots were added.
		/// </summary>
		public SortedList linePlots;	//表示するデータ
		public TreeView treeView;	//表示の有無を決めるメニューとして使用するツリービュー
		/// <summary>
		/// Clones of the nodes handed to AddTreeNode; they are the same node objects that
		/// treeView.Nodes holds.
		/// </summary>
		internal TreeNode[] treeNodes;	//ツリービューに格納するノード
		internal ContextMenuStrip contextMenuStrip;	//プロットを右クリックした場合に呼ばれる
		internal ToolStripMenuItem insertToolStripMenuItem; //選択したインデックスの位置にプロットエリアを挿入
		internal ToolStripMenuItem removeToolStripMenuItem; //選択された位置のプロットエリアを削除
		internal ToolStripMenuItem fixYAxisToolStripMenuItem;	//プロットエリアのYAxisを変更不可にする
		internal ToolStripMenuItem setYRangeToolStripMenuItem;	//プロットエリアのYAxisの範囲を変更する
		internal ToolStripMenuItem moveUpToolStripMenuItem;	//プロットエリアのY座標を変更する
		internal ToolStripMenuItem moveDownToolStripMenuItem;	//プロットエリアのY座標を変更する
		internal ToolStripMenuItem asImageToolStripMenuItem;	//プロットエリアをビットマップとしてコピー
		internal ToolStripMenuItem asDataToolStripMenuItem;	//プロットエリアのデータをテキスト形式でコピー
		internal ToolStripMenuItem exportToClipboardToolStripMenuItem;	
		internal ToolStripMenuItem plotAsVectorToolStripMenuItem;
		internal ContextMenuStrip treeViewContextMenuStrip;	//項目を右クリックした場合に呼ばれる
		internal ToolStripMenuItem changeColorToolStripMenuItem;	//左側の表示の置き換え
		internal ToolStripMenuItem analyzeToolStripMenuItem;	//解析メニュー
		internal ToolStripMenuItem basicInfoToolStripMenuItem;	//基本情報
		internal ToolStripMenuItem movingAverageToolStripMenuItem;	//移動平均
		internal ToolStripMenuItem selfAffineFractalToolStripMenuItem;	//自己アフィンフラクタル
		internal ToolStripMenuItem dFTToolStripMenuItem;	//DFT
		internal ToolStripMenuItem fFTToolStripMenuItem;	//FFT
		/// <summary>
		/// Set by a right-click on the tree; the Analyze handlers read it to pick the series,
		/// through its BackColor.
		/// </summary>
		internal TreeNode targetNode;	//下の項目を右クリックした際に対象となっていたノード
		public bool yAxisRangeFixed;	//Yを固定する
		/// <summary>
		/// The palette's length also caps the plot count, since TreeView_AfterSelect refuses a new
		/// plot once every colour is in use.
		/// </summary>
		internal Color[] colors; //descending order from upper
		/// <summary>
		/// Nesting depth of Suspend/Resume pairs; every method here that calls Suspend calls Resume
		/// before returning, so the counter ends where it started.
		/// </summary>
		internal int layoutSuspension;
		private Color xTickTextColor;
		private Color yTickTextColor;

		//コンストラクタ
		public PlotArea(int yPosition)
		{
			this.Suspend();
			this.yPosition = yPosition;
			this.ySize = 100;

			linePlots = new SortedList();
			treeView = new TreeView();
			// Starts empty and grows one slot per AddTreeNode call.
			treeNodes = new TreeNode[0];
			contextMenuStrip = new ContextMenuStrip();
			this.fixYAxisToolStripMenuItem = new ToolStripMenuItem();
			this.setYRangeToolStripMenuItem = new ToolStripMenuItem();
			this.insertToolStripMenuItem = new ToolStripMenuItem();
			this.removeToolStripMenuItem = new ToolStripMenuItem();
			this.moveUpToolStripMenuItem = new ToolStripMenuItem();
			this.moveDownToolStripMenuItem = new ToolStripMenuItem();
			this.exportToClipboardToolStripMenuItem = new ToolStripMenuItem();
			this.asImageToolStripMenuItem = new ToolStripMenuItem();
			this.asDataToolStripMenuItem = new ToolStripMenuItem();
			this.plotAsVectorToolStripMenuItem = new ToolStripMenuItem();
			this.treeViewContextMenuStrip = new ContextMenuStrip();
			this.changeColorToolStripMenuItem = new ToolStripMenuItem();
			this.analyzeToolStripMenuItem = new ToolStripMenuItem();
			this.basicInfoToolStripMenuItem = new ToolStripMenuItem();
			this.movingAverageToolStripMenuItem = new ToolStripMenuItem();
			this.selfAffineFractalToolStripMenuItem = new ToolStripMenuItem();
			this.dFTToolStripMenuItem = new ToolStripMenuItem();
			this.fFTToolStripMenuItem = new ToolStripMenuItem();

			contextMenuStrip.Items.AddRange(new ToolStripItem[] {
				this.fixYAxisToolStripMenuItem,
				this.setYRangeToolStripMenuItem,
				this.insertToolStripMenuItem,
				this.removeToolStripMenuItem,
				this.moveUpToolStripMenuItem,
				this.moveDownToolStripMenuItem,
				this.plotAsVectorToolStripMenuItem,
				this.exportToClipboardToolStripMenuItem});
			contextMenuStrip.Name = "contextMenuStrip";
			contextMenuStrip.ShowCheckMargin = true;
			contextMenuStrip.Size = new Size(175, 158);
			//
			//fixYAxisToolStripMenuItem
			//
			fixYAxisToolStripMenuItem.Name = "fixYAxisToolStripMenuItem";
			fixYAxisToolStripMenuItem.Size = new Size(174, 22);
			fixYAxisToolStripMenuItem.Text = "Fix YAxis";
			fixYAxisToolStripMenuItem.Click +=
				new System.EventHandler(this.fixYAxisToolStripMenuItem_Click);
			//
			//setYRangeToolStripMenuItem
			//
			setYRangeToolStripMenuItem.Name = "setYRangeToolStripMenuItem";
			setYRangeToolStripMenuItem.Size = new Size(174, 22);
			setYRangeToolStripMenuItem.Text = "Set YRange";
			setYRangeToolStripMenuItem.Click +=
				new System.EventHandler(this.setYRangeToolStripMenuItem_Click);
			//
			//insertToolStripMenuItem
			//
			this.insertToolStripMenuItem.Name = "insertToolStripMenuItem";
			this.insertToolStripMenuItem.Size = new Size(174, 22);
			this.insertToolStripMenuItem.Text = "Insert";
			this.insertToolStripMenuItem.Click +=
				new System.EventHandler(this.insertToolStripMenuItem_Click);
			//
			//removeToolStripMenuItem
			//
			this.removeToolStripMenuItem.Name = "removeToolStripMenuItem";
			this.removeToolStripMenuItem.Size = new Size(174, 22);
			this.removeToolStripMenuItem.Text = "Remove";
			this.removeToolStripMenuItem.Click +=
				new System.EventHandler(this.removeToolStripMenuItem_Click);
			//
			//moveUpToolStripMenuItem
			//
			this.moveUpToolStripMenuItem.Name = "moveUpToolStripMenuItem";
			this.moveUpToolStripMenuItem.Size = new Size(174, 22);
			this.moveUpToolStripMenuItem.Text = "Move Up";
			this.moveUpToolStripMenuItem.Click +=
				new System.EventHandler(this.moveUpToolStripMenuItem_Click);
			//
			//moveDownToolStripMenuItem
			//
			this.moveDownToolStripMenuItem.Name = "moveDownToolStripMenuItem";
			this.moveDownToolStripMenuItem.Size = new Size(174, 22);
			this.moveDownToolStripMenuItem.Text = "Move Down";
			this.moveDownToolStripMenuItem.Click +=
				new System.EventHandler(this.moveDownToolStripMenuItem_Click);
			//
			//plotAsVectorToolStripMenuItem
			//
			this.plotAsVectorToolStripMenuItem.Name = "plotAsVectorToolStripMenuItem";
			this.plotAsVectorToolStripMenuItem.Size = new Size(174, 22);
			this.plotAsVectorToolStripMenuItem.Text = "Plot As Vector";
			this.plotAsVectorToolStripMenuItem.Click +=
				new System.EventHandler(this.plotAsVectorToolStripMenuItem_Click);
			this.plotAsVectorToolStripMenuItem.Enabled = true;
			//
			//exportToClipboardToolStripMenuItem
			//
			this.exportToClipboardToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
				this.asImageToolStripMenuItem,
				this.asDataToolStripMenuItem});
			this.exportToClipboardToolStripMenuItem.Name = "exportToClipboardToolStripMenuItem";
			this.exportToClipboardToolStripMenuItem.Size = new Size(174, 22);
			this.exportToClipboardToolStripMenuItem.Text = "Export To Clipboard";
			//
			//asImageToolStripMenuItem
			//
			this.asImageToolStripMenuItem.Name = "asImageToolStripMenuItem";
			this.asImageToolStripMenuItem.Size = new Size(174, 22);
			this.asImageToolStripMenuItem.Text = "as Image";
			this.asImageToolStripMenuItem.Click +=
				new System.EventHandler(this.asImageToolStripMenuItem_Click);
			//
			//asDataToolStripMenuItem
			//
			this.asDataToolStripMenuItem.Name = "asDataToolStripMenuItem";
			this.asDataToolStripMenuItem.Size = new Size(174, 22);
			this.asDataToolStripMenuItem.Text = "as Data";
			this.asDataToolStripMenuItem.Click +=
				new System.EventHandler(this.asDataToolStripMenuItem_Click);

			//
			//treeView
			//
			treeView.Location = new Point (0, 27);
			treeView.Name = "";
			treeView.Size = new Size(200, 665);
			treeView.TabIndex = 0;
			treeView.Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom) 
				| AnchorStyles.Left));
			treeView.HideSelection = true;
			// The tree view starts hidden.
			treeView.Hide();
			// AfterSelect toggles plots on and off, and NodeMouseClick only records the
			// right-clicked node for the tree view's context menu.
			treeView.AfterSelect +=
				new TreeViewEventHandler(this.TreeView_AfterSelect);
			treeView.NodeMouseClick +=
				new TreeNodeMouseClickEventHandler(this.treeView_NodeMouseClick);
			treeView.ContextMenuStrip = this.treeViewContextMenuStrip;
			//
			//treeViewContextMenuStrip
			//
			this.treeViewContextMenuStrip.Items.AddRange(new ToolStripItem[] {
				this.changeColorToolStripMenuItem,
				this.analyzeToolStripMenuItem});
			this.treeViewContextMenuStrip.Name = "treeViewContextMenuStrip";
			this.treeViewContextMenuStrip.ShowCheckMargin = true;
			this.treeViewContextMenuStrip.Size = new Size(175, 158);
			//
			//changeColorToolStripMenuItem
			//
			this.changeColorToolStripMenuItem.Name = "changeColorToolStripMenuItem";
			this.changeColorToolStripMenuItem.Size = new Size(174, 22);
			this.changeColorToolStripMenuItem.Text = "Change Color";
			this.changeColorToolStripMenuItem.Click += 
				new System.EventHandler(this.changeColorToolStripMenuItem_Click);
			this.changeColorToolStripMenuItem.Enabled = false;
			//
			//analyzeToolStripMenuItem
			//
			this.analyzeToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
				this.basicInfoToolStripMenuItem,
				this.movingAverageToolStripMenuItem,
				this.selfAffineFractalToolStripMenuItem,
				this.dFTToolStripMenuItem,
				this.fFTToolStripMenuItem});
			this.analyzeToolStripMenuItem.Name = "analyzeToolStripMenuItem";
			this.analyzeToolStripMenuItem.Size = new Size(174, 22);
			this.analyzeToolStripMenuItem.Text = "Analyze";
			//
			//basicInfoToolStripMenuItem
			//
			this.basicInfoToolStripMenuItem.Name = "basicInfoToolStripMenuItem";
			this.basicInfoToolStripMenuItem.Size = new Size(174, 22);
			this.basicInfoToolStripMenuItem.Text = "Basic Info";
			this.basicInfoToolStripMenuItem.Click += 
				new System.EventHandler(this.basicInfoToolStripMenuItem_Click);
			//
			//movingAverageToolStripMenuItem
			//
			this.movingAverageToolStripMenuItem.Name = "movingAverageToolStripMenuItem";
			this.movingAverageToolStripMenuItem.Size = new Size(174, 22);
			this.movingAverageToolStripMenuItem.Text = "Moving Average";
			this.movingAverageToolStripMenuItem.Click += 
				new System.EventHandler(this.movingAverageToolStripMenuItem_Click);
			//
			//selfAffineFractalToolStripMenuItem
			//
			this.selfAffineFractalToolStripMenuItem.Name = "selfAffineFractalToolStripMenuItem";
			this.selfAffineFractalToolStripMenuItem.Size = new Size(174, 22);
			this.selfAffineFractalToolStripMenuItem.Text = "Self Affine Fractal Analysis";
			this.selfAffineFractalToolStripMenuItem.Click += 
				new System.EventHandler(this.selfAffineFractalToolStripMenuItem_Click);
			//
			//dFTToolStripMenuItem
			//
			this.dFTToolStripMenuItem.Name = "dFTToolStripMenuItem";
			this.dFTToolStripMenuItem.Size = new Size(174, 22);
			this.dFTToolStripMenuItem.Text = "DFT";
			this.dFTToolStripMenuItem.Click += new System.EventHandler(this.dFTToolStripMenuItem_Click);
			//
			//fFTToolStripMenuItem
			//
			this.fFTToolStripMenuItem.Name = "fFTToolStripMenuItem";
			this.fFTToolStripMenuItem.Size = new Size(174, 22);
			this.fFTToolStripMenuItem.Text = "FFT";
			this.fFTToolStripMenuItem.Click += new System.EventHandler(this.fFTToolStripMenuItem_Click);
			// Axis ranges are set explicitly by updateXAxisRange, updateYAxisRange and the Y-range
			// dialog, not generated from the data by NPlot.
			this.AutoScaleAutoGeneratedAxes = false;
			this.AutoScaleTitle = false;
			this.BackColor = Color.White;
			this.Location = new Point(0, yPosition);
			// Clears NPlot's own right-click menu so the ContextMenuStrip assigned below is the
			// one that opens.
			this.RightMenu = null;
			this.ShowCoordinates = true;
			// Width is taken from the main form's panel, so Program.form1 and its panel must exist
			// before any PlotArea is built.
			this.Size = new Size(Program.form1.panel1.Width - 4, ySize);
			this.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
			this.Padding = 0;
			this.Margin = new Padding(0, 0, 0, 0);
			this.Anchor = (((AnchorStyles.Top | AnchorStyles.Left) 
				| AnchorStyles.Right));
			this.DateTimeToolTip = true;
			this.ContextMenuStrip = contextMenuStrip;
			yAxisRangeFixed = false;
			//
			colors = new Color[12] {Color.Blue, Color.Green, Color.Red, Color.Brown, 
									   Color.Purple, Color.LightBlue, Color.Gray, Color.Orange, 
									   Color.MidnightBlue, Color.GreenYellow, 
									   Color.DeepPink, Color.Tan};
			this.Resume();
		}
		//寸法を設定するプロパティ

		public int Yposition{
			// Writing the field without this property leaves the control where it was; the setter
			// moves it.
			get{return yPosition;}
			set{
				yPosition = value;
				this.Location = new Point(this.Location.X, yPosition);}
		}
		public int Ysize{
			get{return ySize;}
			set{
				ySize = value;
				this.Size = new Size(this.Size.Width, ySize);}
		}

		public System.Drawing.Color XTickTextColor
		{
			// Returns the cached value, not the axis's current colour, so changes made straight on
			// XAxis1 aren't seen here.
			get
			{
				return this.xTickTextColor;
			}
			set
			{
				this.xTickTextColor = value;
				this.XAxis1.TickTextColor = value;
			}
		}
		public Color YTickTextColor
		{
			get
			{
				return yTickTextColor;
			}
			set
			{
				this.yTickTextColor = value;
				this.YAxis1.TickTextColor = value;
			}
		}

		//LinePlotの追加・削除
		public Color AddLinePlot(int dataFileIndex, int columnIndex)
		{
			this.Suspend();
			// Array.Find returns the first palette entry not yet used as a key; with Blue and Red
			// in use, Green is chosen. TreeView_AfterSelect only calls this while fewer plots than
			// colours exist, so a free colour is there.
			Color col = Array.Find(colors, this.IsNotUsed);
			// The key is the colour string, which IsNotUsed has just checked is absent, so
			// SortedList.Add meets no duplicate.
			this.linePlots.Add(col.ToString(), new LinePlot2(dataFileIndex, columnIndex, col));
			this.Add((LinePlot2)(linePlots[col.ToString()]));
			// Axis styling and the legend are set up only when the first series arrives.
			if (linePlots.Count == 1)
			{
				 //初めてプロットを行った際に行う
				this.SetAxisProperties();
				ArrayList drw = new ArrayList(linePlots);
				Legend = new Legend();
				using (Graphics g = CreateGraphics()) { Legend.Draw(g, new Point(0, 0), drw, 0); }
				Legend.AutoScaleText = false;
				Legend.BorderStyle = LegendBase.BorderType.Line;
				Legend.BorderColor = Color.Gray;

				Legend.AttachTo(NPlot.PlotSurface2D.XAxisPosition.Top, NPlot.PlotSurface2D.YAxisPosition.Left);
				Legend.VerticalEdgePlacement = Legend.Placement.Inside;
				Legend.HorizontalEdgePlacement = Legend.Placement.Inside;
				Legend.NeverShiftAxes = false;
				Legend.NumberItemsHorizontally = 1;
				Legend.BackgroundColor = System.Drawing.Color.White;
				Legend.XOffset = 0;
				Legend.YOffset = 0;
			}
			// Both axes are refitted after every addition: X from the date pickers, Y from all
			// series including the new one.
			this.updateXAxisRange();
			this.updateYAxisRange();
			this.Refresh();
			this.Resume();
			// The caller stores this colour in the tree node's BackColor, which later acts as the
			// key for removal and analysis.
			return col;
		}

		public void RemoveLinePlot(Color plotColor)
		{
			this.Suspend();
			// The false argument keeps NPlot from recomputing axes on removal; the Y range is
			// refitted below, and the X range is left as it was.
			this.Remove((LinePlot2)linePlots[plotColor.ToString()], false);
			linePlots.Remove(plotColor.ToString());
			// Axis styling is reapplied only while at least one series remains.
			if (linePlots.Count > 0)
			{
				this.SetAxisProperties();
			}
			this.updateYAxisRange();
			this.Refresh();
			this.Resume();
		}

		
		//その他データを描画する前に行う
		internal void SetAxisProperties()
		{
			this.Suspend();
			this.XAxis1.Color = System.Drawing.Color.Gray;
			this.XTickTextColor = System.Drawing.Color.Black;
			this.YAxis1.Color = System.Drawing.Color.Gray;
			this.YAxis1.TickTextNextToAxis= false;
			this.YTickTextColor = System.Drawing.Color.Black;
			this.YAxis1.HideTickText = false;
			this.Resume();
		}

		
		//linePlotのデータ取得
		public void updatePlotData()
		{
			// Reloads every series' data but doesn't refit the axes or repaint the surface.
			foreach (LinePlot2 lp in this.linePlots.Values)
			{
				lp.SetData();
			}
		}
		
		//dateTimePickerからX軸の最大値と最小値の更新
		public void updateXAxisRange()
		{
			this.Suspend();
			// Both ends are tick counts since DateTime.MinValue, the same scale DateTimeTick
			// gives.
			XAxis1.WorldMin = DateTimeTick(Program.form1.dateTimePicker1.Value);
			XAxis1.WorldMax = DateTimeTick(Program.form1.dateTimePicker2.Value);
			TimeSpan timeSpan = Program.form1.dateTimePicker2.Value - Program.form1.dateTimePicker1.Value;
			// The checks narrow from years to fractions of a second and the last one that matches
			// wins; a 2-day span passes the 1080-day, 90-day and 3-day checks but not the 3-hour
			// one, so it ends as "M/d HH'h'".
			this.XAxis1.NumberFormat =  "yyyy/M";
			if (timeSpan.TotalDays < 360.0 * 3.0)
			{
				this.XAxis1.NumberFormat =  "yy/M/d";
			}
			if (timeSpan.TotalDays < 30 * 3)
			{
				this.XAxis1.NumberFormat =  "M/d";
			}
			if (timeSpan.TotalDays < 3)
			{
				this.XAxis1.NumberFormat =  "M/d HH'h'";
			}
			if (timeSpan.TotalHours < 3)
			{
				this.XAxis1.NumberFormat =  "HH:mm";
			}
			if (timeSpan.TotalMinutes < 3)
			{
				this.XAxis1.NumberFormat =  "mm:ss";
			}
			if (timeSpan.TotalSeconds < 3)
			{
				this.XAxis1.NumberFormat =  "ss:ff";
			}
			this.Resume();
		}

		// linePlotからY軸の最大値と最小値の更新
		public void updateYAxisRange()
		{
			this.Suspend();
			// While the range is fixed, it stays as the user or the last fit left it.
			if (!this.yAxisRangeFixed)
			{
				// Seeds are inverted extremes so the first valid value replaces both; values equal
				// to Common.欠損代表値 are skipped, and the seeds stay if no value qualifies.
				this.YAxis1.WorldMax = double.MinValue;
				this.YAxis1.WorldMin = double.MaxValue;
				foreach (LinePlot2 lp in this.linePlots.Values)
				{
					for (int i = 0; i < lp.yData.Length; i++)
					{
						if (lp.yData[i] != Common.欠損代表値)
						{
							this.YAxis1.WorldMax = Math.Max(this.YAxis1.WorldMax, lp.yData[i]);
							this.YAxis1.WorldMin = Math.Min(this.YAxis1.WorldMin, lp.yData[i]);
						}
					}
				}
				// Pads the fitted range so the highest and lowest points don't sit on the plot
				// border.
				this.YAxis1.IncreaseRange(0.05);
			}
			this.Resume();
		}

		internal bool IsNotUsed(Color color)
		{
			// Predicate for Array.Find in AddLinePlot: true when no series is keyed by this
			// colour.
			return !(linePlots.Contains(color.ToString()));
		}		

		public void AddTreeNode(TreeNode treeNode)
		{
			// The node is cloned, children included, so the caller's node isn't moved, since a
			// TreeNode can belong to only one tree.
			Array.Resize(ref treeNodes, treeNodes.Length + 1);
			treeNodes[treeNodes.Length - 1] = (TreeNode)treeNode.Clone();
			treeView.Nodes.Add(treeNodes[treeNodes.Length - 1]);
			treeNodes[treeNodes.Length - 1].Expand();
		}

		internal long DateTimeTick(DateTime dateTime)
		{
			// DateTime.MinValue is tick 0, so this equals dateTime.Ticks and matches the scale
			// NPlot uses for DateTime abscissas.
			return (dateTime - DateTime.MinValue).Ticks;
		}

		
		/// <summary>
		/// Empties the plot list, then disposes the tree view's menu, the tree view, the plot menu
		/// and finally this control.
		/// </summary>
		internal void DisposeAll()
		{
			this.linePlots.Clear();
			this.treeView.ContextMenuStrip.Dispose();
			this.treeView.Dispose();
			this.contextMenuStrip.Dispose();
			this.Dispose(true);
		}

		/// <summary>
		/// Only changes the nesting counter; calls must be paired with Resume.
		/// </summary>
		internal void Suspend()
		{
			layoutSuspension++;
		}

		internal void Resume()
		{
			--this.layoutSuspension;
		}

		public object Clone()
		{
			// MemberwiseClone copies field references; the list and two arrays are copied below so
			// adding or removing entries in a clone doesn't touch the original, while the
			// LinePlot2 and TreeNode objects stay shared.
			PlotArea clone = (PlotArea)this.MemberwiseClone();
			clone.linePlots = (SortedList)this.linePlots.Clone();
			clone.treeNodes = (TreeNode[])this.treeNodes.Clone();
			clone.colors = (Color[])this.colors.Clone();
			return clone;
		}

		internal void TreeView_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// Only leaves (column nodes) toggle plots; the parent's index becomes the data file
			// index and the leaf's index the column index.
			if (e.Node.GetNodeCount(false) == 0)
			{
				// An empty BackColor marks a leaf as not plotted.
				if (e.Node.BackColor == Color.Empty)
				{
					if (this.linePlots.Count < this.colors.Length)
					{
						e.Node.BackColor = AddLinePlot(
							e.Node.Parent.Index, e.Node.Index);
					}
					else
					{
						MessageBox.Show("Too many plots !");
					}
				}
				else if(this.linePlots.Count > 1)
				{
					// Reached only while more than one series exists, so the last series can't be
					// switched off by selection.
					RemoveLinePlot(e.Node.BackColor);
					e.Node.BackColor = Color.Empty;
				}
			}
			// Moving the selection off the leaf lets the same leaf be selected again and fire
			// AfterSelect once more; for a root node Parent is null, which clears the selection.
			treeView.SelectedNode = e.Node.Parent;
		}

		/// <summary>
		/// 左側の項目を右クリックした場合
		/// </summary>
		public void treeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				// Only records the node; the tree view's ContextMenuStrip opens by itself, and the
				// Analyze handlers use this node.
				targetNode = e.Node;
			}
		}

		internal void fixYAxisToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Flips the flag and its check mark together; the current range isn't refitted until
			// the next updateYAxisRange.
			yAxisRangeFixed = !yAxisRangeFixed;
			fixYAxisToolStripMenuItem.Checked = !fixYAxisToolStripMenuItem.Checked;
		}

		internal void setYRangeToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Form2 form2 = new Form2();
			// The dialog opens with the current range filled in.
			form2.textBox1.Text = this.YAxis1.WorldMax.ToString();
			form2.textBox2.Text = this.YAxis1.WorldMin.ToString();
			if (form2.ShowDialog() == DialogResult.OK)
			{
				this.Suspend();
				// Text that is not a number is reported and leaves both limits as they were; min is
				// not checked to be below max.
				try
				{
					double max = Double.Parse(form2.textBox1.Text);
					double min = Double.Parse(form2.textBox2.Text);
					this.YAxis1.WorldMax = max;
					this.YAxis1.WorldMin = min;
				}
				catch (Exception e2)
				{
					MessageBox.Show(e2.Message);
				}
				// Repaints whether or not the new limits were accepted.
				this.Refresh();
				this.Resume();
			}
		}

		internal void insertToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Panel insert, remove and move are carried out by the main form.
			Program.form1.InsertPlotArea();
		}

		internal void removeToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Program.form1.RemovePlotArea();
		}

		internal void moveUpToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Program.form1.MoveUpPlotArea();
		}

		internal void moveDownToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Program.form1.MoveDownPlotArea();
		}

		internal void asImageToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.CopyToClipboard();
		}

		internal void asDataToolStripMenuItem_Click(object sender, EventArgs e)
		{
			this.CopyDataToClipboard();
		}

		internal void plotAsVectorToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Needs exactly two series: the first in key order gives the horizontal part of each
			// vector and the second the vertical part.
			if (linePlots.Count != 2)
			{
				MessageBox.Show("You need 2 plots for to draw a vector plot!");
				return;
			}
			double[] yData0 = ((LinePlot2)linePlots.GetByIndex(0)).yData;
			double[] yData1 = ((LinePlot2)linePlots.GetByIndex(1)).yData;
			DateTime[] xData0 = ((LinePlot2)linePlots.GetByIndex(0)).xData;
			// Removes the second series by key order and clears its node's colour, leaving one
			// series whose data is replaced below; yData1 was read beforehand, so it is still
			// usable.
			foreach(TreeNode fileNode in this.treeView.Nodes)
			{
				foreach (TreeNode columnNode in fileNode.Nodes)
				{
					if (linePlots.Count == 2)
					{
						if (columnNode.BackColor.Equals(((LinePlot2)linePlots.GetByIndex(1)).Color))
						{
							this.RemoveLinePlot(((LinePlot2)linePlots.GetByIndex(1)).Color);
							columnNode.BackColor = Color.Empty;
						}
					}
				}
			}
			// center      up        center    right     center  down      center
			// xData[0]   yData[0] xData[0]  yData[1] xData[0] blank   xData[0] .....
			double[] yData = new double[yData0.Length * 3];
			DateTime[] xData = new DateTime[yData0.Length * 3];
			// Starting at 0 keeps the zero baseline, where every vector begins, inside the Y
			// range.
			double yMax = 0; 
			// Each sample becomes three points, origin (x,0), tip (x + yData0 hours, yData1) and
			// back to origin, so the single polyline draws a spoke from each time; with x=10:00,
			// u=2 and v=5 this pass gives (10:00,0), (12:00,5), (10:00,0).
			for (int i = 0; i < xData0.Length; i++)
			{
				xData[i * 3] = xData0[i];
				yData[i * 3] = 0;
				if (yData0[i] != Common.欠損代表値 && yData1[i] != Common.欠損代表値)
				{
					//中心から各軸に矢印を描画する場合は0.5を掛ける
					xData[i * 3 + 1] = xData0[i] + TimeSpan.FromHours(yData0[i]);
					yData[i * 3 + 1] = yData1[i];
					yMax = Math.Max(yMax, yData1[i]);
				}
				else
				{
					// A missing component gives a zero-length spoke at its time.
					xData[i * 3 + 1] = xData0[i];
					yData[i * 3 + 1] = 0;
				}
				xData[i * 3 + 2] = xData0[i];
				yData[i * 3 + 2] = 0;
			}
			this.YAxis1.WorldMax = yMax;
			// yData includes the zero origin points, so the lower limit is at most 0.
			this.YAxis1.WorldMin = Common.GetSmallest(yData);
			this.YAxis1.IncreaseRange(0.05);

			TimeSpan term = Program.form1.dateTimePicker2.Value - Program.form1.dateTimePicker1.Value;
			double yLength = this.YAxis1.WorldLength;
			double yPixLength = this.Inner.PlotAreaBoundingBoxCache.Height;
			double xPixLength = this.Inner.PlotAreaBoundingBoxCache.Width;
			// Ratio of plot height to width in pixels, taken from the last drawn layout, so the
			// surface must already have been painted.
			double yScale = yPixLength / xPixLength;
			// Rescales each tip so u units across cover as many pixels as u units up; with a
			// 400×100 px area, a 100 h span and a 10-unit Y range, the offset is u·0.25·100/10 =
			// 2.5u hours, and 2.5 h at 4 px/h is 10 px, the same as 1 Y unit at 10 px.
			for (int i = 0; i < xData0.Length; i++)
			{
			    if (yData0[i] != Common.欠損代表値 && yData1[i] != Common.欠損代表値)
			    {
			        //中心から上下に矢印を描画するなら0.5をかける
			        xData[i * 3 + 1] = xData0[i] + TimeSpan.FromHours(yData0[i] * yScale * term.TotalHours / yLength);
			    }
			}


			((LinePlot2)this.linePlots.GetByIndex(0)).AbscissaData = xData;
			((LinePlot2)this.linePlots.GetByIndex(0)).OrdinateData = yData;
			// The first series' data arrays were replaced directly and the X range is left
			// unchanged before repainting.
			this.Refresh();
		}
		internal void changeColorToolStripMenuItem_Click(object sender, EventArgs e)
		{
		}

		internal void basicInfoToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// Only plotted nodes have a non-empty BackColor, which is the key needed to find their
			// series.
			if (targetNode != null && targetNode.BackColor != Color.Empty)
			{
				using (Form4 form4 = new Form4())
				{
					form4.AddText(((LinePlot2)linePlots[targetNode.BackColor.ToString()]).GetBasicInfo());
					form4.ShowDialog();
				}
			}
            else
            {
                MessageBox.Show("描画されている項目を対象としてください");
            }
		}
		internal void movingAverageToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (targetNode != null && targetNode.BackColor != Color.Empty)
			{
				using (Form5 form5 = new Form5())
				{
					form5.label1.Text = "Set the radius of average :";
					// The radius can't exceed the number of samples in the chosen series.
					form5.numericUpDown1.Maximum = ((LinePlot2)linePlots[targetNode.BackColor.ToString()]).yData.Length;
					if (form5.ShowDialog() == DialogResult.OK)
					{
						try
						{
							int rad = (int)form5.numericUpDown1.Value;
							((LinePlot2)linePlots[targetNode.BackColor.ToString()]).MovingAverage(rad);
							// Smoothing changes the values, so the Y range is refitted before
							// repainting.
							this.updateYAxisRange();
							this.Refresh();
						}
						catch(Exception e2)
						{
							MessageBox.Show(e2.Message);
						}
					}
				}
			}
			else
			{
				MessageBox.Show("描画されている項目を対象としてください");
			}
		}
		internal void selfAffineFractalToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// The analysis is run on the LinePlot2 found through the node's colour; no axis refit
			// or repaint follows here.
			if (targetNode != null && targetNode.BackColor != Color.Empty)
			{
				((LinePlot2)linePlots[targetNode.BackColor.ToString()]).SelfAffineFractalAnalysis();
			}
			else
			{
				MessageBox.Show("描画されている項目を対象としてください");
			}
		}
		internal void dFTToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (targetNode != null && targetNode.BackColor != Color.Empty)
			{
				((LinePlot2)linePlots[targetNode.BackColor.ToString()]).DFT();
			}
			else
			{
				MessageBox.Show("描画されている項目を対象としてください");
			}
		}

		internal void fFTToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (targetNode != null && targetNode.BackColor != Color.Empty)
			{
				using (Form6 form6 = new Form6())
				{
					// The options chosen in the dialog are passed to the series' FFT as they are,
					// and nothing is run if the dialog is cancelled.
					if (form6.ShowDialog() == DialogResult.OK)
					{
                        ((LinePlot2)linePlots[targetNode.BackColor.ToString()]).FFT(form6.checkBox1.Checked, form6.checkBox2.Checked, form6.checkBox3.Checked, (string)form6.listBox1.SelectedItem, (string)form6.listBox2.SelectedItem, (int)form6.numericUpDown1.Value, form6.textBox1.Text);
					}
				}
			}
			else
			{
				MessageBox.Show("描画されている項目を対象としてください");
			}
		}
	}
}
