/*
 * Runs a demo form with a bar graph fed by a simulated 64-element sinewave array, plus radio
 * buttons and check boxes that set the graph's border style, shape, threshold marks, numbers and
 * labels. The constructor registers the sine source in configuration under a key, points the graph
 * at that key, and pushes the current control states into the graph by calling the handlers
 * directly. It then connects the graph and the configuration. Edits made in the property grid come
 * back through the graph's PropertyChanged event, which checks the matching option so the form and
 * graph stay in step. Main shows a splash form and builds this form on the first idle event.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using KineticaRT.Demonstrations;
using KineticaRT.Servers.Simulate;

namespace BarGraphDemonstration
{
	/// <summary>
	/// Bar Graph Demonstration
	/// </summary>
	public class BarGraphDemo : KineticaRT.Demonstrations.DemoForm
	{
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.RadioButton optBorderStyleRaised;
		private System.Windows.Forms.RadioButton optBorderStyleRoundedwithInset;
		private System.Windows.Forms.RadioButton optBorderStyleRounded;
		private System.Windows.Forms.RadioButton optBorderStyleShadedwithInset;
		private System.Windows.Forms.RadioButton optBorderStyleShaded;
		private System.Windows.Forms.RadioButton optBorderStyleFlat;
		private System.Windows.Forms.RadioButton optBorderStyleEditBox;
		private System.Windows.Forms.RadioButton optBorderStyleIndented;
		private System.Windows.Forms.RadioButton optBorderStyleNone;
		private System.Windows.Forms.Button cmdShowProperties;
		private System.Windows.Forms.PropertyGrid propertiesGridStd;
		private System.Windows.Forms.CheckBox chkEnableThresholds;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.RadioButton optShapeEllipse;
		private System.Windows.Forms.RadioButton optShapeRoundedRectangle;
		private System.Windows.Forms.RadioButton optShapeRectangle;
		private System.Windows.Forms.GroupBox groupBarGraphProperties;
		private static System.Windows.Forms.ApplicationContext context;
		private static SplashForm splashForm;
		private System.Windows.Forms.GroupBox groupStdBarGraphInfo;
		private System.Windows.Forms.ToolTip toolTip;
		private KineticaRT.Controls.BarGraph barGraphStandard;
		private System.Windows.Forms.Button cmdShowStdBarGraphInfo;
		private AxSHDocVw.AxWebBrowser browseStdBarGraphInfo;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.CheckBox chkNumbersEnabled;
		private System.Windows.Forms.TabPage tabProperties;
		private System.Windows.Forms.CheckBox chkLabelsEnabled;

		/// <summary>
		/// Constructor
		/// </summary>
		public BarGraphDemo()
		{
			// Required for designer support
			InitializeComponent();

			// Configure sinewave array source
			SineArray source = new SineArray();
			// The key given here must equal the string assigned to barGraphStandard.Source below,
			// or the graph has no source to bind to.
			configuration.Children.Add("SinewaveArray", source);
			source.NoOfElements = 64;
			source.Maximum = 100.0;
			source.Period = 10.0;
			source.PhaseOffset = 0.03;
			source.Format = "N";
			source.DecimalDigits = 1;

			// Configure standard bar graph
			barGraphStandard.Source = "SinewaveArray";
			// Each option is passed through the same base helper that the CheckedChanged events
			// use. This lets the designer's initial selections (Rectangle, Raised) set the graph's
			// starting shape and border.
			setShape(optShapeEllipse, barGraphStandard);
			setShape(optShapeRectangle, barGraphStandard);
			setShape(optShapeRoundedRectangle, barGraphStandard);
			setBorderStyle(optBorderStyleNone, barGraphStandard);
			setBorderStyle(optBorderStyleFlat, barGraphStandard);
			setBorderStyle(optBorderStyleRaised, barGraphStandard);
			setBorderStyle(optBorderStyleIndented, barGraphStandard);
			setBorderStyle(optBorderStyleEditBox, barGraphStandard);
			setBorderStyle(optBorderStyleRaised, barGraphStandard);
			setBorderStyle(optBorderStyleShaded, barGraphStandard);
			setBorderStyle(optBorderStyleShadedwithInset, barGraphStandard);
			setBorderStyle(optBorderStyleRounded, barGraphStandard);
			setBorderStyle(optBorderStyleRoundedwithInset, barGraphStandard);
			// The handlers ignore sender and args, so calling them with nulls applies the check
			// boxes' initial states to the graph.
			chkEnableThresholds_CheckedChanged(null, null);
			chkLabelsEnabled_CheckedChanged(null, null);
			chkNumbersEnabled_CheckedChanged(null, null);

			// The graph is connected before the configuration. Its ObjectSearch event was wired to
			// configuration_ObjectSearch in InitializeComponent.
			barGraphStandard.Connect();
			configuration.Connect();

			// Configure explanatory text about the standard bar driver
			object flags = 0;
			// The browser's Navigate takes its optional arguments as ref object, so they must be
			// held in locals. The page is loaded from the executable's folder.
			object empty = "";
			browseStdBarGraphInfo.Navigate(Application.StartupPath + "\\StandardBarGraphInfo.htm", ref flags, ref empty, ref empty, ref empty);

			// Select object for display in the PropertyGrids
			configurePropertyGrid(propertiesGridStd);

			// Layout form
			Demo_Resize(null, null);
		}

		/// <summary>
		/// Dispose of any resources
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			// Owned components are released only on an explicit dispose. The base class is
			// disposed in both cases.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Necessary method for Designer support
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			KineticaRT.Controls.Threshold threshold1 = new KineticaRT.Controls.Threshold();
			KineticaRT.Controls.Threshold threshold2 = new KineticaRT.Controls.Threshold();
			KineticaRT.Controls.Threshold threshold3 = new KineticaRT.Controls.Threshold();
			KineticaRT.Controls.Threshold threshold4 = new KineticaRT.Controls.Threshold();
			KineticaRT.Controls.Threshold threshold5 = new KineticaRT.Controls.Threshold();
			KineticaRT.Controls.Threshold threshold6 = new KineticaRT.Controls.Threshold();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(BarGraphDemo));
			this.tabProperties = new System.Windows.Forms.TabPage();
			this.chkLabelsEnabled = new System.Windows.Forms.CheckBox();
			this.chkNumbersEnabled = new System.Windows.Forms.CheckBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.optBorderStyleRaised = new System.Windows.Forms.RadioButton();
			this.optBorderStyleRoundedwithInset = new System.Windows.Forms.RadioButton();
			this.optBorderStyleRounded = new System.Windows.Forms.RadioButton();
			this.optBorderStyleShadedwithInset = new System.Windows.Forms.RadioButton();
			this.optBorderStyleShaded = new System.Windows.Forms.RadioButton();
			this.optBorderStyleFlat = new System.Windows.Forms.RadioButton();
			this.optBorderStyleEditBox = new System.Windows.Forms.RadioButton();
			this.optBorderStyleIndented = new System.Windows.Forms.RadioButton();
			this.optBorderStyleNone = new System.Windows.Forms.RadioButton();
			this.cmdShowStdBarGraphInfo = new System.Windows.Forms.Button();
			this.cmdShowProperties = new System.Windows.Forms.Button();
			this.groupBarGraphProperties = new System.Windows.Forms.GroupBox();
			this.propertiesGridStd = new System.Windows.Forms.PropertyGrid();
			this.barGraphStandard = new KineticaRT.Controls.BarGraph();
			this.chkEnableThresholds = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.optShapeEllipse = new System.Windows.Forms.RadioButton();
			this.optShapeRoundedRectangle = new System.Windows.Forms.RadioButton();
			this.optShapeRectangle = new System.Windows.Forms.RadioButton();
			this.groupStdBarGraphInfo = new System.Windows.Forms.GroupBox();
			this.browseStdBarGraphInfo = new AxSHDocVw.AxWebBrowser();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.tabControl.SuspendLayout();
			this.tabProperties.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBarGraphProperties.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.groupStdBarGraphInfo.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.browseStdBarGraphInfo)).BeginInit();
			this.SuspendLayout();
			// 
			// cmdClose
			// 
			this.cmdClose.Location = new System.Drawing.Point(656, 456);
			this.cmdClose.Visible = true;
			// 
			// tabControl
			// 
			this.tabControl.Controls.AddRange(new System.Windows.Forms.Control[] {
																					 this.tabProperties});
			this.tabControl.ItemSize = new System.Drawing.Size(59, 18);
			this.tabControl.Size = new System.Drawing.Size(736, 440);
			this.tabControl.Visible = true;
			// 
			// tabProperties
			// 
			this.tabProperties.Controls.AddRange(new System.Windows.Forms.Control[] {
																						this.chkLabelsEnabled,
																						this.chkNumbersEnabled,
																						this.groupBox2,
																						this.cmdShowStdBarGraphInfo,
																						this.cmdShowProperties,
																						this.groupBarGraphProperties,
																						this.chkEnableThresholds,
																						this.label1,
																						this.groupBox3,
																						this.barGraphStandard,
																						this.groupStdBarGraphInfo});
			this.tabProperties.Location = new System.Drawing.Point(4, 22);
			this.tabProperties.Name = "tabProperties";
			this.tabProperties.Size = new System.Drawing.Size(728, 414);
			this.tabProperties.TabIndex = 0;
			this.tabProperties.Text = "Properties";
			// 
			// chkLabelsEnabled
			// 
			this.chkLabelsEnabled.BackColor = System.Drawing.Color.Transparent;
			this.chkLabelsEnabled.ForeColor = System.Drawing.Color.Black;
			this.chkLabelsEnabled.Location = new System.Drawing.Point(208, 224);
			this.chkLabelsEnabled.Name = "chkLabelsEnabled";
			this.chkLabelsEnabled.Size = new System.Drawing.Size(120, 24);
			this.chkLabelsEnabled.TabIndex = 45;
			this.chkLabelsEnabled.Text = "Labels Enabled";
			this.toolTip.SetToolTip(this.chkLabelsEnabled, "Enable / disable the bar graph\'s labels");
			this.chkLabelsEnabled.CheckedChanged += new System.EventHandler(this.chkLabelsEnabled_CheckedChanged);
			// 
			// chkNumbersEnabled
			// 
			this.chkNumbersEnabled.BackColor = System.Drawing.Color.Transparent;
			this.chkNumbersEnabled.ForeColor = System.Drawing.Color.Black;
			this.chkNumbersEnabled.Location = new System.Drawing.Point(96, 224);
			this.chkNumbersEnabled.Name = "chkNumbersEnabled";
			this.chkNumbersEnabled.Size = new System.Drawing.Size(120, 24);
			this.chkNumbersEnabled.TabIndex = 44;
			this.chkNumbersEnabled.Text = "Numbers Enabled";
			this.toolTip.SetToolTip(this.chkNumbersEnabled, "Enable / disable the bar graph\'s numbers");
			this.chkNumbersEnabled.CheckedChanged += new System.EventHandler(this.chkNumbersEnabled_CheckedChanged);
			// 
			// groupBox2
			// 
			this.groupBox2.BackColor = System.Drawing.Color.Transparent;
			this.groupBox2.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.optBorderStyleRaised,
																					this.optBorderStyleRoundedwithInset,
																					this.optBorderStyleRounded,
																					this.optBorderStyleShadedwithInset,
																					this.optBorderStyleShaded,
																					this.optBorderStyleFlat,
																					this.optBorderStyleEditBox,
																					this.optBorderStyleIndented,
																					this.optBorderStyleNone});
			this.groupBox2.ForeColor = System.Drawing.Color.Black;
			this.groupBox2.Location = new System.Drawing.Point(16, 248);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(144, 160);
			this.groupBox2.TabIndex = 43;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Border Style";
			this.toolTip.SetToolTip(this.groupBox2, "Set the bar graph\'s border style");
			// 
			// optBorderStyleRaised
			// 
			this.optBorderStyleRaised.Checked = true;
			this.optBorderStyleRaised.Location = new System.Drawing.Point(8, 112);
			this.optBorderStyleRaised.Name = "optBorderStyleRaised";
			this.optBorderStyleRaised.Size = new System.Drawing.Size(64, 24);
			this.optBorderStyleRaised.TabIndex = 1;
			this.optBorderStyleRaised.TabStop = true;
			this.optBorderStyleRaised.Tag = "1";
			this.optBorderStyleRaised.Text = "Raised";
			this.toolTip.SetToolTip(this.optBorderStyleRaised, "Set the bar graph\'s border style to raised");
			this.optBorderStyleRaised.CheckedChanged += new System.EventHandler(this.setBorderStyle);
			// 
			// optBorderStyleRoundedwithInset
			// 
			this.optBorderStyleRoundedwithInset.Location = new System.Drawing.Point(72, 60);
			this.optBorderStyleRoundedwithInset.Name = "optBorderStyleRoundedwithInset";
			this.optBorderStyleRoundedwithInset.Size = new System.Drawing.Size(72, 32);
			this.optBorderStyleRoundedwithInset.TabIndex = 8;
			this.optBorderStyleRoundedwithInset.Tag = "2";
			this.optBorderStyleRoundedwithInset.Text = "Rounded with Inset";
			this.toolTip.SetToolTip(this.optBorderStyleRoundedwithInset, "Set the bar graph\'s border style to rounded with inset");
			this.optBorderStyleRoundedwithInset.CheckedChanged += new System.EventHandler(this.setBorderStyle);
			// 
			// optBorderStyleRounded
			// 
			this.optBorderStyleRounded.Location = new System.Drawing.Point(72, 40);
			this.optBorderStyleRounded.Name = "optBorderStyleRounded";
			this.optBorderStyleRounded.Size = new System.Drawing.Size(72, 24);
			this.optBorderStyleRounded.TabIndex = 7;
			this.optBorderStyleRounded.Tag = "2";
			this.optBorderStyleRounded.Text = "Rounded";
			this.toolTip.SetToolTip(this.optBorderStyleRounded, "Set the bar graph\'s border style to rounded");
			this.optBorderStyleRounded.CheckedChanged += new System.EventHandler(this.setBorderStyle);
			// 
			// optBorderStyleShadedwithInset
			// 
			this.optBorderStyleShadedwithInset.Location = new System.Drawing.Point(72, 12);
			this.optBorderStyleShadedwithInset.Name = "optBorderStyleShadedwithInset";
			this.optBorderStyleShadedwithInset.Size = new System.Drawing.Size(72, 32);
			this.optBorderStyleShadedwithInset.TabIndex = 6;
			this.optBorderStyleShadedwithInset.Tag = "2";
			this.optBorderStyleShadedwithInset.Text = "Shaded with Inset";
			this.toolTip.SetToolTip(this.optBorderStyleShadedwithInset, "Set the bar graph\'s border style to shaded with inset");
			this.optBorderStyleShadedwithInset.CheckedChanged += new System.EventHandler(this.setBorderStyle);
			// 
			// optBorderStyleShaded
			// 
			this.optBorderStyleShaded.Location = new System.Drawing.Point(8, 136);
			this.optBorderStyleShaded.Name = "optBorderStyleShaded";
			this.optBorderStyleShaded.Size = new System.Drawing.Size(72, 24);
			this.optBorderStyleShaded.TabIndex = 5;
			this.optBorderStyleShaded.Tag = "2";
			this.optBorderStyleShaded.Text = "Shaded";
			this.toolTip.SetToolTip(this.optBorderStyleShaded, "Set the bar graph\'s border style to shaded");
			this.optBorderStyleShaded.CheckedChanged += new System.EventHandler(this.setBorderStyle);
			// 
			// optBorderStyleFlat
			// 
			this.optBorderStyleFlat.Location = new System.Drawing.Point(8, 40);
			this.optBorderStyleFlat.Name = "optBorderStyleFlat";
			this.optBorderStyleFlat.Size = new System.Drawing.Size(56, 24);
			this.optBorderStyleFlat.TabIndex = 4;
			this.optBorderStyleFlat.Tag = "2";
			this.optBorderStyleFlat.Text = "Flat";
			this.toolTip.SetToolTip(this.optBorderStyleFlat, "Set the bar graph\'s border style to flat");
			this.optBorderStyleFlat.CheckedChanged += new System.EventHandler(this.setBorderStyle);
			// 
			// optBorderStyleEditBox
			// 
			this.optBorderStyleEditBox.Location = new System.Drawing.Point(8, 88);
			this.optBorderStyleEditBox.Name = "optBorderStyleEditBox";
			this.optBorderStyleEditBox.Size = new System.Drawing.Size(72, 24);
			this.optBorderStyleEditBox.TabIndex = 3;
			this.optBorderStyleEditBox.Tag = "2";
			this.optBorderStyleEditBox.Text = "Edit Box";
			this.toolTip.SetToolTip(this.optBorderStyleEditBox, "Set the bar graph\'s border style to edit box");
			this.optBorderStyleEditBox.CheckedChanged += new System.EventHandler(this.setBorderStyle);
			// 
			// optBorderStyleIndented
			// 
			this.optBorderStyleIndented.Location = new System.Drawing.Point(8, 64);
			this.optBorderStyleIndented.Name = "optBorderStyleIndented";
			this.optBorderStyleIndented.Size = new System.Drawing.Size(72, 24);
			this.optBorderStyleIndented.TabIndex = 2;
			this.optBorderStyleIndented.Tag = "2";
			this.optBorderStyleIndented.Text = "Indented";
			this.toolTip.SetToolTip(this.optBorderStyleIndented, "Set the bar graph\'s border style to indented");
			this.optBorderStyleIndented.CheckedChanged += new System.EventHandler(this.setBorderStyle);
			// 
			// optBorderStyleNone
			// 
			this.optBorderStyleNone.Location = new System.Drawing.Point(8, 16);
			this.optBorderStyleNone.Name = "optBorderStyleNone";
			this.optBorderStyleNone.Size = new System.Drawing.Size(56, 24);
			this.optBorderStyleNone.TabIndex = 0;
			this.optBorderStyleNone.Tag = "0";
			this.optBorderStyleNone.Text = "None";
			this.toolTip.SetToolTip(this.optBorderStyleNone, "Set the bar graph\'s border style to none");
			this.optBorderStyleNone.CheckedChanged += new System.EventHandler(this.setBorderStyle);
			// 
			// cmdShowStdBarGraphInfo
			// 
			this.cmdShowStdBarGraphInfo.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdShowStdBarGraphInfo.Location = new System.Drawing.Point(272, 376);
			this.cmdShowStdBarGraphInfo.Name = "cmdShowStdBarGraphInfo";
			this.cmdShowStdBarGraphInfo.Size = new System.Drawing.Size(88, 24);
			this.cmdShowStdBarGraphInfo.TabIndex = 42;
			this.cmdShowStdBarGraphInfo.Text = "Information <<";
			this.toolTip.SetToolTip(this.cmdShowStdBarGraphInfo, "View / hide information about the bar graph\'s properties demonstration");
			this.cmdShowStdBarGraphInfo.Click += new System.EventHandler(this.cmdShowStdBarGraphInfo_Click);
			// 
			// cmdShowProperties
			// 
			this.cmdShowProperties.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cmdShowProperties.Location = new System.Drawing.Point(272, 344);
			this.cmdShowProperties.Name = "cmdShowProperties";
			this.cmdShowProperties.Size = new System.Drawing.Size(88, 24);
			this.cmdShowProperties.TabIndex = 41;
			this.cmdShowProperties.Text = "Properties >>";
			this.toolTip.SetToolTip(this.cmdShowProperties, "View / hide the bar graph\'s properties which can be modified");
			this.cmdShowProperties.Click += new System.EventHandler(this.cmdShowProperties_Click);
			// 
			// groupBarGraphProperties
			// 
			this.groupBarGraphProperties.Controls.AddRange(new System.Windows.Forms.Control[] {
																								  this.propertiesGridStd});
			this.groupBarGraphProperties.Location = new System.Drawing.Point(416, 8);
			this.groupBarGraphProperties.Name = "groupBarGraphProperties";
			this.groupBarGraphProperties.Size = new System.Drawing.Size(280, 272);
			this.groupBarGraphProperties.TabIndex = 40;
			this.groupBarGraphProperties.TabStop = false;
			this.groupBarGraphProperties.Tag = "Hidden";
			this.groupBarGraphProperties.Text = "Control Properties";
			this.groupBarGraphProperties.Visible = false;
			// 
			// propertiesGridStd
			// 
			this.propertiesGridStd.CommandsVisibleIfAvailable = true;
			this.propertiesGridStd.LargeButtons = false;
			this.propertiesGridStd.LineColor = System.Drawing.SystemColors.ScrollBar;
			this.propertiesGridStd.Location = new System.Drawing.Point(8, 16);
			this.propertiesGridStd.Name = "propertiesGridStd";
			this.propertiesGridStd.SelectedObject = this.barGraphStandard;
			this.propertiesGridStd.Size = new System.Drawing.Size(248, 248);
			this.propertiesGridStd.TabIndex = 0;
			this.propertiesGridStd.Tag = "";
			this.propertiesGridStd.Text = "StdDialPropertyGrid";
			this.propertiesGridStd.ViewBackColor = System.Drawing.SystemColors.Window;
			this.propertiesGridStd.ViewForeColor = System.Drawing.SystemColors.WindowText;
			// 
			// barGraphStandard
			// 
			this.barGraphStandard.BarWidth = 15;
			this.barGraphStandard.BorderColor = System.Drawing.SystemColors.ControlDark;
			this.barGraphStandard.Gap = 2;
			this.barGraphStandard.LeftScale.MajorMarksRepeat = 20;
			threshold1.MarkColor = System.Drawing.Color.FromArgb(91, 242, 96);
			threshold1.MarkPosition = default(KineticaRT.Controls.ScaleMarkPositions);
			threshold1.Value = 25;
			threshold2.MarkColor = System.Drawing.Color.FromArgb(242, 148, 91);
			threshold2.MarkPosition = default(KineticaRT.Controls.ScaleMarkPositions);
			threshold2.Value = 50;
			threshold3.MarkColor = System.Drawing.Color.FromArgb(242, 91, 91);
			threshold3.MarkPosition = default(KineticaRT.Controls.ScaleMarkPositions);
			threshold3.Value = 75;
			this.barGraphStandard.LeftScale.Thresholds = new KineticaRT.Controls.ThresholdCollection(new KineticaRT.Controls.Threshold[] {
																										   threshold1,
																										   threshold2,
																										   threshold3});
			this.barGraphStandard.Location = new System.Drawing.Point(8, 48);
			this.barGraphStandard.Name = "barGraphStandard";
			this.barGraphStandard.RightScale.MajorMarksRepeat = 20;
			threshold4.MarkColor = System.Drawing.Color.FromArgb(91, 242, 96);
			threshold4.Value = 25;
			threshold5.MarkColor = System.Drawing.Color.FromArgb(242, 148, 91);
			threshold5.Value = 50;
			threshold6.MarkColor = System.Drawing.Color.FromArgb(242, 91, 91);
			threshold6.Value = 75;
			this.barGraphStandard.RightScale.Thresholds = new KineticaRT.Controls.ThresholdCollection(new KineticaRT.Controls.Threshold[] {
																											threshold4,
																											threshold5,
																											threshold6});
			this.barGraphStandard.Size = new System.Drawing.Size(344, 176);
			this.barGraphStandard.TabIndex = 9;
			this.barGraphStandard.Value = null;
			this.barGraphStandard.ObjectSearch += new KineticaRT.ObjectSearchEventHandler(this.configuration_ObjectSearch);
			this.barGraphStandard.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.barGraphStandard_PropertyChanged);
			// 
			// chkEnableThresholds
			// 
			this.chkEnableThresholds.BackColor = System.Drawing.Color.Transparent;
			this.chkEnableThresholds.ForeColor = System.Drawing.Color.Black;
			this.chkEnableThresholds.Location = new System.Drawing.Point(16, 224);
			this.chkEnableThresholds.Name = "chkEnableThresholds";
			this.chkEnableThresholds.Size = new System.Drawing.Size(80, 24);
			this.chkEnableThresholds.TabIndex = 34;
			this.chkEnableThresholds.Text = "Thresholds";
			this.toolTip.SetToolTip(this.chkEnableThresholds, "Enable / disable the bar graph\'s threshold marks");
			this.chkEnableThresholds.CheckedChanged += new System.EventHandler(this.chkEnableThresholds_CheckedChanged);
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.ForeColor = System.Drawing.Color.Black;
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(344, 32);
			this.label1.TabIndex = 38;
			this.label1.Text = "The bar graph can display an array of data as a bar chart. Here the bar chart dis" +
				"plays an arrayed sinewave.";
			// 
			// groupBox3
			// 
			this.groupBox3.BackColor = System.Drawing.Color.Transparent;
			this.groupBox3.Controls.AddRange(new System.Windows.Forms.Control[] {
																					this.optShapeEllipse,
																					this.optShapeRoundedRectangle,
																					this.optShapeRectangle});
			this.groupBox3.ForeColor = System.Drawing.Color.Black;
			this.groupBox3.Location = new System.Drawing.Point(168, 248);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(144, 72);
			this.groupBox3.TabIndex = 36;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Shape";
			this.toolTip.SetToolTip(this.groupBox3, "Set the bar graph\'s shape");
			// 
			// optShapeEllipse
			// 
			this.optShapeEllipse.Location = new System.Drawing.Point(80, 16);
			this.optShapeEllipse.Name = "optShapeEllipse";
			this.optShapeEllipse.Size = new System.Drawing.Size(96, 24);
			this.optShapeEllipse.TabIndex = 0;
			this.optShapeEllipse.Tag = "0";
			this.optShapeEllipse.Text = "Ellipse";
			this.toolTip.SetToolTip(this.optShapeEllipse, "Set the bar graph\'s shape to ellipse");
			this.optShapeEllipse.CheckedChanged += new System.EventHandler(this.setShape);
			// 
			// optShapeRoundedRectangle
			// 
			this.optShapeRoundedRectangle.Location = new System.Drawing.Point(8, 40);
			this.optShapeRoundedRectangle.Name = "optShapeRoundedRectangle";
			this.optShapeRoundedRectangle.Size = new System.Drawing.Size(128, 24);
			this.optShapeRoundedRectangle.TabIndex = 2;
			this.optShapeRoundedRectangle.Tag = "2";
			this.optShapeRoundedRectangle.Text = "Rounded Rectangle";
			this.toolTip.SetToolTip(this.optShapeRoundedRectangle, "Set the bar graph\'s shape to rounded rectangle");
			this.optShapeRoundedRectangle.CheckedChanged += new System.EventHandler(this.setShape);
			// 
			// optShapeRectangle
			// 
			this.optShapeRectangle.Checked = true;
			this.optShapeRectangle.Location = new System.Drawing.Point(8, 16);
			this.optShapeRectangle.Name = "optShapeRectangle";
			this.optShapeRectangle.Size = new System.Drawing.Size(80, 24);
			this.optShapeRectangle.TabIndex = 1;
			this.optShapeRectangle.TabStop = true;
			this.optShapeRectangle.Tag = "1";
			this.optShapeRectangle.Text = "Rectangle";
			this.toolTip.SetToolTip(this.optShapeRectangle, "Set the bar graph\'s shape to rectangle");
			this.optShapeRectangle.CheckedChanged += new System.EventHandler(this.setShape);
			// 
			// groupStdBarGraphInfo
			// 
			this.groupStdBarGraphInfo.Controls.AddRange(new System.Windows.Forms.Control[] {
																							   this.browseStdBarGraphInfo});
			this.groupStdBarGraphInfo.Location = new System.Drawing.Point(408, 288);
			this.groupStdBarGraphInfo.Name = "groupStdBarGraphInfo";
			this.groupStdBarGraphInfo.Size = new System.Drawing.Size(272, 280);
			this.groupStdBarGraphInfo.TabIndex = 39;
			this.groupStdBarGraphInfo.TabStop = false;
			this.groupStdBarGraphInfo.Tag = "Hidden";
			this.groupStdBarGraphInfo.Text = "Information";
			// 
			// browseStdBarGraphInfo
			// 
			this.browseStdBarGraphInfo.ContainingControl = this;
			this.browseStdBarGraphInfo.Enabled = true;
			this.browseStdBarGraphInfo.Location = new System.Drawing.Point(8, 16);
			this.browseStdBarGraphInfo.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("browseStdBarGraphInfo.OcxState")));
			this.browseStdBarGraphInfo.Size = new System.Drawing.Size(300, 150);
			this.browseStdBarGraphInfo.TabIndex = 0;
			this.browseStdBarGraphInfo.Tag = "";
			// 
			// BarGraphDemo
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(760, 491);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.tabControl,
																		  this.cmdClose});
			this.MinimumSize = new System.Drawing.Size(402, 520);
			this.Name = "BarGraphDemo";
			this.Text = "KineticaRT BarGraph Component Demonstration";
			this.Resize += new System.EventHandler(this.Demo_Resize);
			this.tabControl.ResumeLayout(false);
			this.tabProperties.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBarGraphProperties.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupStdBarGraphInfo.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.browseStdBarGraphInfo)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Main
		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			// Use an application context so that a splash form can be shown while the main form loads
			context = new ApplicationContext();
			// The Idle handler is attached before Application.Run, so the main form is built only
			// once the message loop is running and the splash can paint.
			Application.Idle += new EventHandler(AppIdle);
			splashForm = new SplashForm();
			// The splash is shown at 1x1 and then given the size of its first child control, which
			// avoids a flash at the default size.
			splashForm.Size = new Size(1, 1);
			splashForm.Show();
			splashForm.Size = splashForm.Controls[0].Size;
			Screen scrn = Screen.FromControl(splashForm);
			// This centres the splash in the working area. For example, a 1280-wide area and a
			// 400-wide splash give Left = 640 - 200 = 440.
			splashForm.Left = scrn.WorkingArea.Width / 2 - splashForm.Width / 2;
			splashForm.Top = scrn.WorkingArea.Height / 2 - splashForm.Height / 2;
			Application.Run(context);
		}

		/// <summary>
		/// Open the main form when the application is idle
		/// </summary>
		private static void AppIdle(Object sender, EventArgs args)
		{
			// MainForm is null only on the first idle event, and the handler detaches itself
			// there, so the form is created once.
			if (context.MainForm == null)
			{
				Application.Idle -= new EventHandler(AppIdle);
				int startTime = Environment.TickCount;
				context.MainForm = new BarGraphDemo();
				context.MainForm.Show();
				// The splash stays up for at least 2000 ms in total. For example, if construction
				// took 700 ms, the thread sleeps 1300 ms; if it took over 2000 ms, there is no
				// sleep.
				int delay = 2000 - (Environment.TickCount - startTime);
				if (delay > 0) 
					System.Threading.Thread.Sleep(delay);
				splashForm.Close();
				splashForm = null;
			}
		}
		#endregion

		#region Responsive layout
		/// <summary>
		/// Layout the form when it is resized
		/// </summary>
		protected override void Demo_Resize(Object sender, EventArgs e)
		{
			// If the information area is not open, keep the form at its minimum height
			if (!bDisplayInfo)
				this.Height = this.MinimumSize.Height;

			// Layout tab control
			tabControl.Width = this.Width - 25;
			// The tab control leaves 55 pixels plus the close button's height at the bottom. The
			// close button is then placed 10 pixels below the tab control, right-aligned with it.
			tabControl.Height = this.Height - 55 - cmdClose.Height;

			// Layout command button
			cmdClose.Left = tabControl.Left + tabControl.Width - cmdClose.Width;
			cmdClose.Top = tabControl.Top + tabControl.Height + 10;

			// If the tab control is wider than the information panel's left edge, layout the information and properties panels
			if (tabControl.Width > groupStdBarGraphInfo.Left)
			{
				groupStdBarGraphInfo.Top = 8;
				groupStdBarGraphInfo.Left = 368;
				// The panel fills the rest of the tab control minus a 15-pixel margin. For
				// example, a tab width of 743 gives 743 - 368 - 15 = 360, and the browser inside
				// gets 345.
				groupStdBarGraphInfo.Width = tabControl.Width - groupStdBarGraphInfo.Left - 15;
				groupStdBarGraphInfo.Height = tabControl.Height - groupStdBarGraphInfo.Top - 35;
				browseStdBarGraphInfo.Width = groupStdBarGraphInfo.Width - 15;
				browseStdBarGraphInfo.Height = groupStdBarGraphInfo.Height - 25;

				// The properties panel and grid are fitted to the information panel and browser,
				// so these calls must come after those are sized.
				MatchControlAspect(groupBarGraphProperties, groupStdBarGraphInfo);
				MatchControlAspect(propertiesGridStd, browseStdBarGraphInfo);
			}
		}
		#endregion

		#region Show / hide information area

		/// <summary>
		/// The button's text holds the state: "Properties &gt;&gt;" means the properties panel is
		/// closed. Opening it hides the information panel, since both panels share the same area.
		/// </summary>
		private void cmdShowProperties_Click(object sender, System.EventArgs e)
		{
			// If the properties area is hidden, open it
			if (cmdShowProperties.Text == "Properties >>")
			{
				groupStdBarGraphInfo.Visible = false;
				groupBarGraphProperties.Visible = true;
				// The "Visible" tag is what UpdateInformationButtonLabels checks to tell which
				// panel is open.
				groupBarGraphProperties.Tag = "Visible";
				cmdShowProperties.Text = "Properties <<";
				cmdShowStdBarGraphInfo.Text = "Information >>";
				HideShowInforArea(true, cmdShowProperties);
			}
			else
			{
				// Clearing the tag before closing makes the later label update treat the
				// properties panel as closed.
				groupBarGraphProperties.Tag = "";
				HideShowInforArea(false, cmdShowProperties);
			}
		}

		/// <summary>
		/// Opening information replaces the properties panel. Its tag is cleared and both button
		/// texts are reset to match.
		/// </summary>
		private void cmdShowStdBarGraphInfo_Click(object sender, System.EventArgs e)
		{
			// If the information area is hidden, open it
			if (cmdShowStdBarGraphInfo.Text == "Information >>")
			{
				groupStdBarGraphInfo.Visible = true;
				groupBarGraphProperties.Visible = false;
				groupBarGraphProperties.Tag = "";
				cmdShowProperties.Text = "Properties >>";
				cmdShowStdBarGraphInfo.Text = "Information <<";
				HideShowInforArea(true);
			}
			else
				HideShowInforArea(false);
		}

		/// <summary>
		/// Update information and properties toggle buttons when one is clicked
		/// </summary>
		protected override void UpdateInformationButtonLabels(string label, System.Windows.Forms.Button button)
		{
			// "Information <<" is the label for the area being open. Any other label resets the
			// properties button to closed and passes the label to the information button.
			if (label == "Information <<")
			{
				if (button != null && button.Text.StartsWith("Properties"))
				{
					// When the properties button is what opened the area, the information button
					// keeps showing ">>" because its own panel stays hidden.
					if (label == "Information <<" && button.Text == "Properties <<" && button == cmdShowProperties)
						cmdShowStdBarGraphInfo.Text = "Information >>";
				}

				// cmdShowProperties_Click marks the open properties panel with this Tag.
				if (groupBarGraphProperties.Tag.ToString() == "Visible")
					cmdShowProperties.Text = "Properties <<";
				else
					cmdShowStdBarGraphInfo.Text = label;
			}
			else
			{
				cmdShowProperties.Text = "Properties >>";
				cmdShowStdBarGraphInfo.Text = label;
			}
		}
		#endregion

		#region Handler for changing border style
		/// <summary>
		/// This event handler forwards the clicked option to the base helper together with the
		/// graph.
		/// </summary>
		private void setBorderStyle(object sender, System.EventArgs e)
		{
			setBorderStyle(sender, barGraphStandard);
		}
		#endregion

		#region Handler for changing shape

		/// <summary>
		/// This event handler forwards the clicked shape option to the base helper together with
		/// the graph.
		/// </summary>
		private void setShape(object sender, System.EventArgs e)
		{
			setShape(sender, barGraphStandard);
		}
		#endregion

		#region Handler for changing the graph's properties

		/// <summary>
		/// This keeps the form's controls in step with changes made in the property grid. Checking
		/// a radio raises its CheckedChanged when its state changes, which sends the same value
		/// back through setBorderStyle or setShape. Other property names are ignored.
		/// </summary>
		private void barGraphStandard_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			switch (e.PropertyName)
			{
				case "NumbersEnabled":
					chkNumbersEnabled.Checked = barGraphStandard.NumbersEnabled;
					break;
				case "LabelsEnabled":
					chkLabelsEnabled.Checked = barGraphStandard.LabelsEnabled;
					break;
				case "BorderStyle":
					// A border style with no case here leaves the radios as they are.
					switch (barGraphStandard.BorderStyle)
					{
						case KineticaRT.Controls.BorderStyles.Raised:
							optBorderStyleRaised.Checked = true;
							break;
						case KineticaRT.Controls.BorderStyles.Indented:
							optBorderStyleIndented.Checked = true;
							break;
						case KineticaRT.Controls.BorderStyles.EditBox:
							optBorderStyleEditBox.Checked = true;
							break;
						case KineticaRT.Controls.BorderStyles.Flat:
							optBorderStyleFlat.Checked = true;
							break;
						case KineticaRT.Controls.BorderStyles.Shaded:
							optBorderStyleShaded.Checked = true;
							break;
						case KineticaRT.Controls.BorderStyles.ShadedWithInset:
							optBorderStyleShadedwithInset.Checked = true;
							break;
						case KineticaRT.Controls.BorderStyles.Rounded:
							optBorderStyleRounded.Checked = true;
							break;
						case KineticaRT.Controls.BorderStyles.RoundedWithInset:
							optBorderStyleRoundedwithInset.Checked = true;
							break;
						case KineticaRT.Controls.BorderStyles.None:
							optBorderStyleNone.Checked = true;
							break;
					}
					break;
				case "Shape":
					switch (barGraphStandard.Shape)
					{
						case KineticaRT.Controls.Shapes.Ellipse:
							optShapeEllipse.Checked = true;
							break;
						case KineticaRT.Controls.Shapes.Rectangle:
							optShapeRectangle.Checked = true;
							break;
						case KineticaRT.Controls.Shapes.RoundedRectangle:
							optShapeRoundedRectangle.Checked = true;
							break;
					}
					break;

			}
		}
		#endregion

		#region Handlers to check properties
		/// <summary>
		/// Both the left and right scales get the same enabled state, so their threshold marks at
		/// 25, 50 and 75 show or hide together.
		/// </summary>
		private void chkEnableThresholds_CheckedChanged(object sender, System.EventArgs e)
		{
			enableThresholds(chkEnableThresholds.Checked, barGraphStandard.LeftScale);
			enableThresholds(chkEnableThresholds.Checked, barGraphStandard.RightScale);
		}

		private void chkNumbersEnabled_CheckedChanged(object sender, System.EventArgs e)
		{
			// Setting this property can raise PropertyChanged, whose handler writes the same value
			// back into the check box.
			barGraphStandard.NumbersEnabled = chkNumbersEnabled.Checked;
		}

		private void chkLabelsEnabled_CheckedChanged(object sender, System.EventArgs e)
		{
			barGraphStandard.LabelsEnabled = chkLabelsEnabled.Checked;
		}
		#endregion
	}
}
