/*
 * Draws an array of doubles as a vertical bar graph, with optional left and right scales, per-bar
 * index labels, per-bar value numbers and a horizontal crosshair line the user can drag. Values
 * come from the Value setter or from a source channel, which is found by name through
 * OnObjectSearch and then followed through its ValueChanged event. Setters record what changed in
 * flags such as recalculateRequired, propertyChanged, newValue and newNumber, then call
 * AddToQueue. Repaint then runs Recalculate, CalcBarRects, DrawScales and DrawBars in that order,
 * redraws only what the flags ask for, and clears them. The nested license provider decides at
 * construction whether demo text is overlaid.
 */
using System;

using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.ComponentModel;

namespace KineticaRT.Controls
{
	[ChangeRecord(1.0, "01 01 2003", "J. Smith", "Original version")]
	[ToolboxBitmap(typeof(BarGraph))]
	[DefaultProperty("Value")]
	[LicenseProvider(typeof(BarGraph.LicenseProvider))] 
	public class BarGraph : Control
	{	
		/// <summary>
		/// At design time it reads a key from a registry value under a path built from the type's
		/// full name. If the key is missing or is not one of the two accepted strings, it shows
		/// LicenceForm and reads the key again. An accepted key is replaced by a fixed marker and
		/// saved into the license context. At run time only the saved key is read. The marker
		/// yields a License keyed "Run"; any other key yields "None" or an exception. A null
		/// context returns null.
		/// </summary>
		public class LicenseProvider : System.ComponentModel.LicenseProvider
		{
			public override System.ComponentModel.License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
			{
				License license = null;

				if (context != null)
				{
					string key = null;
	
					if (context.UsageMode == LicenseUsageMode.Designtime)
					{
						Microsoft.Win32.RegistryKey regKey;
	
						regKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\RHS Dordano\\" + type.FullName);
						if (regKey != null) key = regKey.GetValue("RegKey") as string;
	
						if (key == null || (key != "LICENCE-KEY-A" && key != "LICENCE-KEY-B"))
						{
							new LicenceForm(type.FullName).ShowDialog();
							regKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SOFTWARE\\RHS Dordano\\" + type.FullName);
							if (regKey != null) key = regKey.GetValue("RegKey") as string;
						}
						if (key != null)
						{
							if (key == "LICENCE-KEY-A" || key == "LICENCE-KEY-B") key = "{00000000-0000-0000-0000-000000000000}";
						}
	
						// This runs even when no key was found, so a null key is saved in that
						// case.
						context.SetSavedLicenseKey(typeof(BarGraph), key);
					}
	
					// At run time key is still null here, so the key saved at design time is what
					// gets checked.
					if (key == null) key = context.GetSavedLicenseKey(typeof(BarGraph), null);
	
					if (key == "{00000000-0000-0000-0000-000000000000}")
						license = new License("Run");
					else
					{
						// Design time never throws, so the designer can still load a control with
						// no valid key; it simply runs in demo mode.
						if (allowExceptions && context.UsageMode != LicenseUsageMode.Designtime) throw new LicenseException(type, instance, type.FullName + ": Invalid Licence Key - Please contact www.vendor.example");
						license = new License("None");
					}
				}
	
				return license;
			}
	
			/// <summary>
			/// Carries the "Run" or "None" string that the BarGraph constructor compares against.
			/// It holds no resources, so Dispose has nothing to release.
			/// </summary>
			private class License : System.ComponentModel.License
			{
				private string key;
	
				public License(string key)
				{
					this.key = key;
				}
	
				public override string LicenseKey
				{
					get { return key; }
				}
	
				public override void Dispose()
				{
				}
			}
		}
		
		private System.ComponentModel.License license = null;
		/// <summary>
		/// Tolerance in DrawDivider so that a mark value that drifted just below MajorMarksStart
		/// through repeated additions still counts as a major mark.
		/// </summary>
		private const double VERY_SMALL_DOUBLE = 1e-10;
		private const int BORDER_WIDTH = 5;
		private const int LABEL_HEIGHT = 15;
		/// <summary>
		/// Static, so every BarGraph instance shares one font for its labels and numbers.
		/// </summary>
		private static Font textFont = new Font("Tahoma", 7);
		private const int DIGIT_WIDTH = 5;
		private const int DIGIT_HEIGHT = 7;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private bool scaleWidthIsPercent;
		private int scaleWidth;
		private Scale leftScale, rightScale;
		private KineticaRT.Channels.IChannel sourceChannel;
		private string source;
		private object value;
		private int gap;
		private int dividerEvery;
		private int barWidth;
		private bool labelsEnabled;
		private bool numbersEnabled;
		private Color numberColor, labelColor, barColor;
		private bool useSourceFormat;

		private bool demoMode;
		/// <summary>
		/// recalculateRequired asks Repaint for a new layout. propertyChanged forces bars, gaps,
		/// dividers and labels to redraw. newValue forces bar rectangles to be recomputed and
		/// refilled. newNumber marks the numbers as stale until the update throttle lets them
		/// redraw. allVisible is true when every array element got a bar inside paperRect.
		/// </summary>
		private bool recalculateRequired, propertyChanged, newValue, allVisible, canUpdateNow, newNumber;
		private int leftScaleWidth, rightScaleWidth;
		private KineticaRT.Values.Value krtValue;
		/// <summary>
		/// One entry per array element, rebuilt whenever the array length changes. Entries beyond
		/// the last bar that fits are not updated by CalcBarRects.
		/// </summary>
		private BarPosition[] barPositioning;
		/// <summary>
		/// The area bars are drawn in: DisplayRectangle minus both scale widths, a top margin, and
		/// the space reserved below for numbers and labels.
		/// </summary>
		private Rectangle paperRect;
		private int numberHeight, lastNumberUpdate;
		private bool crosshairsVisible;
		private int crosshairsYPos;
		private bool crosshairsMoved;
		private int actualBarWidth;
		/// <summary>
		/// These delegates are kept in fields so that exactly these instances can be removed from
		/// the old channel when SourceChannel changes.
		/// </summary>
		private KineticaRT.Channels.ValueChangedEventHandler srcHdlr;
		private PropertyChangedEventHandler srcPropertyHdlr;

		/// <summary>
		/// Bar is the filled part of a column. Top and Bottom are the background above and below it
		/// within paperRect, and are repainted to erase the old bar. Number and Label sit under the
		/// column.
		/// </summary>
		private class BarPosition
		{
			public Rectangle Bar, Top, Bottom;
			public Rectangle Label;
			public Rectangle Number;
		}

		public BarGraph()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// The || short-circuits, so LicenseKey is read only after IsValid succeeds; any key
			// other than "Run" also means demo mode.
			demoMode = !LicenseManager.IsValid(GetType(), this, out license) || license.LicenseKey != "Run";

			scaleWidthIsPercent = false;
			scaleWidth = 30;
			sourceChannel = null;
			source = "";
			value = null;
			gap = 0;
			dividerEvery = 4;
			barWidth = 0;
			numbersEnabled = true;
			labelsEnabled = false;
			labelColor = Color.SteelBlue;
			barColor = Color.SteelBlue;
			numberColor = Color.SteelBlue;
			useSourceFormat = true;
			leftScale = new Scale(1);
			rightScale = new Scale(0, ScaleMarkPositions.Below, ScaleMarkPositions.Below);
			recalculateRequired = true;
			propertyChanged = true;
			newValue = true;
			allVisible = false;
			canUpdateNow = true;
			newNumber = true;
			leftScaleWidth = 0;
			rightScaleWidth = 0;
			krtValue = null;
			barPositioning = null;
			numberHeight = 0;
			lastNumberUpdate = 0;
			crosshairsVisible = false;
			crosshairsYPos = 0;
			crosshairsMoved = false;
			actualBarWidth = 1;

			srcHdlr = new KineticaRT.Channels.ValueChangedEventHandler(OnValueChanged);
			srcPropertyHdlr = new PropertyChangedEventHandler(OnSourcePropertyChanged);

			// Any scale property change then forces a new layout and a full bar redraw, through
			// OnChildPropertyChanged.
			leftScale.PropertyChanged += new PropertyChangedEventHandler(OnChildPropertyChanged);
			rightScale.PropertyChanged += new PropertyChangedEventHandler(OnChildPropertyChanged);

			leftScale.ObjectSearch += new KineticaRT.ObjectSearchEventHandler(OnObjectSearch);
			rightScale.ObjectSearch += new KineticaRT.ObjectSearchEventHandler(OnObjectSearch);
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The license is released whether or not disposing is true.
			if (license != null)
			{
				license.Dispose();
				license = null;
			}
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			// 
			// BarGraph
			// 
			this.Name = "BarGraph";
			this.Size = new System.Drawing.Size(376, 150);

		}
		#endregion

		/// <summary>
		/// Gets or Sets the style for the Border of the Control.
		/// </summary>
		[Category("Control"), Description("Gets or sets the style of the Control's border"), DefaultValue(BorderStyles.Etched)]
		public override BorderStyles BorderStyle
		{
			// Only flags a new layout for the next Repaint; unlike the BarGraph setters, it does
			// not call AddToQueue.
			set { base.BorderStyle = value; recalculateRequired = true; }
		}

		/// <summary>
		/// Gets or Sets the width of the border of the Control.
		/// </summary>
		[Category("Control"), Description("Gets or Sets the width of the Control's Border"), DefaultValue(0.1)]
		public override double BorderWidth
		{
			set { base.BorderWidth = value; recalculateRequired = true; }
		}
		
		/// <summary>
		/// Gets the number of bars currently available.
		/// </summary>
		[Category("BarGraph"), Description("Gets the number of bars currently available")]
		public int BarCount
		{
			get
			{
				// Any other value, including TypeMismatch, counts as zero bars.
				if (krtValue is KineticaRT.Values.DoubleArray)
					return ((KineticaRT.Values.DoubleArray)krtValue).ToDoubleArray().Length;
				else
					return 0;
			}
		}

		/// <summary>
		/// Gets or sets whether the scaleWidth settings refers to pixels or a % of the total width of the Control.
		/// </summary>
		[Category("BarGraph"), Description("Gets or sets whether the ScaleWidth property refers to pixels or a percentage of the total width of the Control"), DefaultValue(false)]
		public bool ScaleWidthIsPercent
		{
			set
			{
				if (scaleWidthIsPercent != value)
				{
					scaleWidthIsPercent = value;
					recalculateRequired = true;
					AddToQueue(false);
					OnPropertyChanged("ScaleWidthIsPercent");
				}
			}
			get { return scaleWidthIsPercent; }
		}

		/// <summary>
		/// Gets or sets the width of the scales. (Depends on whether 'ScaleWidthIsPercent'.)
		/// </summary>
		[Category("BarGraph"), Description("Gets or sets the width of the scales (pixels or percent depending on ScaleWidthIsPercent)"), DefaultValue(30)]
		public int ScaleWidth
		{
			set
			{
				if (scaleWidth != value)
				{
					scaleWidth = value;
					recalculateRequired = true;
					AddToQueue(false);
					OnPropertyChanged("ScaleWidth");
				}
			}
			get { return scaleWidth; }
		}

		/// <summary>
		/// Gets the Scale object for the left hand side of the Control.
		/// </summary>
		[Category("BarGraph"), Description("Gets the Left hand Scale object"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Scale LeftScale
		{
			get { return leftScale; }
		}

		/// <summary>
		/// Always true, so the designer always writes out the scale's contents.
		/// </summary>
		private bool ShouldSerializeLeftScale() 
		{ 
			return true;
		}
        
		/// <summary>
		/// Events belong to a scale instance, so the new scale needs its own PropertyChanged and
		/// ObjectSearch subscriptions.
		/// </summary>
		public void ResetLeftScale() 
		{
			leftScale = new Scale(1);
			leftScale.PropertyChanged += new PropertyChangedEventHandler(OnChildPropertyChanged);
			leftScale.ObjectSearch += new KineticaRT.ObjectSearchEventHandler(OnObjectSearch);
		}
		
		/// <summary>
		/// Gets the Scale object for the right hand side of the Control.
		/// </summary>
		[Category("BarGraph"), Description("Gets the Right hand Scale object"), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public Scale RightScale
		{
			get { return rightScale; }
		}

		private bool ShouldSerializeRightScale() 
		{ 
			return true;
		}
        
		public void ResetRightScale() 
		{
			rightScale = new Scale(0, ScaleMarkPositions.Below, ScaleMarkPositions.Below);
			rightScale.PropertyChanged += new PropertyChangedEventHandler(OnChildPropertyChanged);
			rightScale.ObjectSearch += new KineticaRT.ObjectSearchEventHandler(OnObjectSearch);
		}
		
		/// <summary>
		/// Gets or sets the object that is the Source of the graph's values.
		/// </summary>
		[Category("BarGraph"), Description("Gets or sets the object that is the Source of the graph's values")]
		public KineticaRT.Channels.IChannel SourceChannel
		{
			set 
			{
				// The old channel is detached before the new one is attached. The new channel's
				// current value and format are pulled in right away. Setting null leaves the last
				// Value on display.
				if (sourceChannel != value)
				{
					if (sourceChannel != null)
					{
						sourceChannel.ValueChanged -= srcHdlr;
						sourceChannel.PropertyChanged -= srcPropertyHdlr;
					}
				
					sourceChannel = value;

					if (sourceChannel != null)
					{
						sourceChannel.ValueChanged += srcHdlr;
						sourceChannel.PropertyChanged += srcPropertyHdlr;
						Value = sourceChannel.Value;
						SetFormat();
					}

					OnPropertyChanged("SourceChannel");
				}
			}

			get { return sourceChannel; }
		}

		/// <summary>
		/// The channel object is not serialized; Connect re-resolves it from the serialized Source
		/// name.
		/// </summary>
		private bool ShouldSerializeSourceChannel()
		{
			return false;
		}

		/// <summary>
		/// Gets or sets the name of the object to be the Source of the graph's values.
		/// </summary>
		[Category("BarGraph"), Description("Gets or sets the name of the object to be the Source of the graph's values"), DefaultValue("")]
		public string Source
		{
			set
			{
				if (source != value)
				{
					source = value;
					OnPropertyChanged("Source");
				}
				// The lookup runs even when the name is unchanged, so assigning the same name
				// again retries the search. A name that matches no channel sets SourceChannel to
				// null.
				SourceChannel = OnObjectSearch(source) as KineticaRT.Channels.IChannel;
			}

			get { return source; }
		}
		
		/// <summary>
		/// Gets or sets the current value of the graph.
		/// </summary>
		[Category("BarGraph"), Description("Gets or sets the current value of the graph"), DefaultValue(0)]
		public object Value
		{
			set
			{
				// This compares object references, so passing the same array again, even after
				// editing its contents, changes nothing.
				if (this.value != value)
				{
					lock (this)
					{
						this.value = value;
						// A DoubleArray is kept as is and a double[] is wrapped. Anything else
						// becomes TypeMismatch, which DrawBars shows as "-||-" instead of bars.
						KineticaRT.Values.Value v = value as KineticaRT.Values.DoubleArray;
						if (v == null && value is double[])
							v = new KineticaRT.Values.DoubleArray((double[])value);
						if (v == null)
							v = KineticaRT.Values.Values.TypeMismatch;
						krtValue = v;
						newValue = true;
						newNumber = true;
						AddToQueue(false);
					}
					// The OnPropertyChanged override skips "Value", so a new value refreshes bars
					// and numbers without forcing a new layout.
					OnPropertyChanged("Value");
				}
			}
			get	{return value;}
		}

		/// <summary>
		/// Gets or sets the gap between bars in number of pixels.
		/// </summary>
		[Category("BarGraph"), Description("Gets or sets the number of pixels gap between bars"), DefaultValue(0)]
		public int Gap
		{
			set 
			{
				if (gap != value)
				{
					gap = value;
					recalculateRequired = true;
					AddToQueue(false);
					OnPropertyChanged("Gap");
				}
			}
			
			get	{return gap;}
		}

		/// <summary>
		/// Gets or sets the number of bars between dividers.
		/// </summary>
		[Category("BarGraph"), Description("Gets or sets the number of bars between dividers"), DefaultValue(4)]
		public int DividerEvery
		{
			set 
			{
				if (dividerEvery != value)
				{
					dividerEvery = value;
					recalculateRequired = true;
					AddToQueue(false);
					OnPropertyChanged("DividerEvery");
				}
			}
			
			get	{return dividerEvery;}
		}

		/// <summary>
		/// Gets or sets the width of each of the bars in pixels. '0' means the bars will be sized to fit the Control.
		/// </summary>
		[Category("BarGraph"), Description("Gets or sets the width of each bar in pixels. '0' means the bars are sized to fit the Control."), DefaultValue(0)]
		public int BarWidth
		{
			set
			{
				// Negative widths clamp to 0, which means the bars are auto-sized to fit in
				// Recalculate.
				if (value < 0) value = 0;
				if (barWidth != value)
				{
					barWidth = value;
					recalculateRequired = true;
					AddToQueue(false);
					OnPropertyChanged("BarWidth");
				}
			}

			get {return barWidth;}
		}

		/// <summary>
		/// Gets or sets whether individual bars are labelled.
		/// </summary>
		[Category("BarGraph"), Description("Gets or sets whether individual bars are labelled"), DefaultValue(false)]
		public bool LabelsEnabled
		{
			set
			{
				if (labelsEnabled != value)
				{
					labelsEnabled = value;
					recalculateRequired = true;
					AddToQueue(false);
					OnPropertyChanged("LabelsEnabled");
				}
			}

			get {return labelsEnabled;}
		}

		/// <summary>
		/// Gets or sets whether the current value of each bar is displayed as a number.
		/// </summary>
		[Category("BarGraph"), Description("Gets or sets whether the current value of each bar is displayed as a number"), DefaultValue(true)]
		public bool NumbersEnabled
		{
			set
			{
				if (numbersEnabled != value)
				{
					numbersEnabled = value;
					recalculateRequired = true;
					AddToQueue(false);
					OnPropertyChanged("NumbersEnabled");
				}
			}
			get {return numbersEnabled;}
		}

		/// <summary>
		/// Gets or sets the color of the labels.
		/// </summary>
		[Category("BarGraph"), Description("Gets or sets the color of the Labels")]
		public Color LabelColor
		{
			set
			{
				if (labelColor != value)
				{
					// Colors do not affect layout, so only a redraw is queued. OnPropertyChanged
					// sets propertyChanged, so the bars are fully repainted in the new color.
					labelColor = value;
					AddToQueue(false);
					OnPropertyChanged("LabelColor");
				}
			}

			get {return labelColor;}
		}

		private bool ShouldSerializeLabelColor()
		{
			return labelColor != Color.SteelBlue;
		}

		public void ResetLabelColor()
		{
			// Sets the field directly, so no PropertyChanged event is raised and no repaint is
			// queued.
			labelColor = Color.SteelBlue;
		}

		/// <summary>
		/// Gets or sets the color of the bars.
		/// </summary>
		[Category("BarGraph"), Description("Gets or sets the color of the Bars")]
		public Color BarColor
		{
			set
			{
				if (barColor != value)
				{
					barColor = value;
					AddToQueue(false);
					OnPropertyChanged("BarColor");
				}
			}

			get {return barColor;}
		}

		private bool ShouldSerializeBarColor()
		{
			return barColor != Color.SteelBlue;
		}

		public void ResetBarColor()
		{
			barColor = Color.SteelBlue;
		}
		
		/// <summary>
		/// Gets or sets the color of the numbers.
		/// </summary>
		[Category("BarGraph"), Description("Gets or sets the color of the Numbers")]
		public Color NumberColor
		{
			set
			{
				if (numberColor != value)
				{
					numberColor = value;
					AddToQueue(false);
					OnPropertyChanged("NumberColor");
				}
			}
			get {return numberColor;}
		}

		private bool ShouldSerializeNumberColor()
		{
			return numberColor != Color.SteelBlue;
		}

		public void ResetNumberColor()
		{
			numberColor = Color.SteelBlue;
		}
		
		/// <summary>
		/// gets or sets whether the graph gets its ToolTip and scale ranges from its Source channel.
		/// </summary>
		[Category("BarGraph"), Description("gets or sets whether the Graph gets its ToolTip and scale ranges from its Source channel"), DefaultValue(true)]
		public bool UseSourceFormat
		{
			set
			{
				if (useSourceFormat != value)
				{
					useSourceFormat = value;
					// Turning this off leaves the tooltip and scale ranges that were copied
					// earlier.
					if (useSourceFormat) SetFormat();
					OnPropertyChanged("UseSourceFormat");
				}
			}

			get {return useSourceFormat;}
		}

		// =====================================================================
		// Protected and private methods.
		// =====================================================================
		protected override void Repaint(bool FullRedraw, Graphics g)
		{
			int t;
			Rectangle rt;

			lock(this)
			{
				if (numbersEnabled)
				{
					t = Environment.TickCount;
					// Value numbers redraw at most once per slowPool.UpdateRate ticks. The int
					// subtraction still gives the elapsed time after TickCount wraps.
					if (t - lastNumberUpdate >= slowPool.UpdateRate)
					{
						canUpdateNow = true;
						lastNumberUpdate = t;
					}
				}
			
				CalculateDisplayRectangle();
				// After a resize the layout is stale, so it is recalculated and everything is
				// redrawn.
				if (resized)
				{
					recalculateRequired = true;
					resized = false;
					FullRedraw = true;
				}
				base.Repaint(FullRedraw, g);

				SetDisplayRegion(g);

				if (FullRedraw || recalculateRequired)
				{
					if (recalculateRequired) Recalculate(g);
					// When only the layout changed, the display area is cleared first so bars from
					// the old layout do not remain.
					if (!FullRedraw) g.FillRectangle(backBrush, DisplayRectangle);
					// After a layout change, full geometry is recomputed. With only a new value, x
					// positions are kept and only the bar heights are redone.
					CalcBarRects(false);
					DrawScales(g);

					// After a layout change every bar, gap, label and number has to be redrawn, so
					// both flags are forced on.
					propertyChanged = true;
					canUpdateNow = true;
				}
				else
					if (newValue)
						CalcBarRects(true);

				DrawBars(g);

				if (demoMode)
				{
					rt = DisplayRectangle;
					// The demo text strip is one line of the default font plus 3 pixels, at the
					// top of the display area.
					rt.Height = (int)DefaultFont.GetHeight() + 3;
					DrawDemoText(g, rt, BackColor);
				}

				g.Flush();
			}
		}


		private void Recalculate(Graphics g)
		{
			int w = 0;
			int n, i, t;

			paperRect = DisplayRectangle;

			// For example, a width of 400 with ScaleWidth 10 in percent gives w = 40, so each
			// enabled scale takes 41 pixels. A disabled scale still leaves a 5-pixel border.
			w = scaleWidthIsPercent ? DisplayRectangle.Width*scaleWidth / 100 : scaleWidth;
			leftScaleWidth = leftScale.Enabled ? w+1 : BORDER_WIDTH;
			rightScaleWidth = rightScale.Enabled ? w+1 : BORDER_WIDTH;

			paperRect.X += leftScaleWidth;
			paperRect.Width -= leftScaleWidth + rightScaleWidth;

			// The top margin is half the font height plus 5, presumably so the top scale mark text
			// is not clipped.
			t = Math.Abs((int)(Font.GetHeight()/2));
			paperRect.Y += t + 5;
			paperRect.Height -= t + 5;

			numberHeight = 36;

			// The bottom reserve is the larger of half the font height and the space needed for
			// the enabled numbers (36) and labels (15).
			if (labelsEnabled && numbersEnabled)
				paperRect.Height -= (t>numberHeight+LABEL_HEIGHT) ? t :  numberHeight+LABEL_HEIGHT;
			else if (labelsEnabled)
				paperRect.Height -= (t>LABEL_HEIGHT) ? t :  LABEL_HEIGHT;
			else if (numbersEnabled)
				paperRect.Height -= (t>numberHeight) ? t :  numberHeight;
			else
				paperRect.Height -= t;

			// If BarCount is 0, actualBarWidth keeps its previous value.
			if (barWidth == 0)
			{
				n = BarCount;
				if (n > 0)
				{
					int dividers = 0;
					// Auto width starts at width/n + 1 and shrinks until n bars, the gaps and 3
					// pixels per divider fit. Example: width 300, n = 10, gap 2, DividerEvery 4
					// gives dividers = (10 - 9%4)/4 = 2. Then i = 28 needs 280 + 18 + 6 = 304, and
					// i = 27 needs 294, so the width is 27. The loop stops at 1 even if the bars
					// still do not fit.
					i = (int)(paperRect.Width / (double)n) + 1;
					if (i < 1) i = 1;
					if (dividerEvery > 0)
						dividers = (n - (n-1)%dividerEvery) / dividerEvery;

					while (i > 1)
					{
						w = n*i + (n-1)*gap + 3*dividers;
						if (w <= paperRect.Width)
							break;
						i--;
					}
					actualBarWidth = i;
				}
			}
			else
				actualBarWidth = barWidth;

			recalculateRequired = false;
		}

		private void CalcBarRects(bool ValueOnly)
		{
			// Without a numeric array there is nothing to lay out. The null array makes DrawScales
			// and DrawBars fall back to paperRect.
			if (!(krtValue is KineticaRT.Values.DoubleArray))
			{
				barPositioning = null;
				return;
			}

			double[] dArray;
			int w, dp0;
			double f0;

			int nextInsert;
			int n, d;
						
			nextInsert = paperRect.Left;

			dArray = ((KineticaRT.Values.DoubleArray)krtValue).ToDoubleArray();
			w = dArray.Length;
			// A change in length invalidates every stored x position, so a value-only update
			// becomes a full one.
			if (barPositioning == null || barPositioning.Length != w)
			{
				ValueOnly = false;
				barPositioning = new BarPosition[w];
				for (n=0; n<w; n++)
					barPositioning[n] = new BarPosition();
			}
			
			f0 = leftScale.ValueToFraction(0);
			// dp0 is the pixel row of the zero baseline on the left scale, one below the computed
			// row.
			dp0 = (int)(1 + paperRect.Bottom - (f0*paperRect.Height));

			// Stops early once the next bar would start past paperRect.Right. This leaves n < w,
			// and allVisible false.
			for (n=0; n<w && nextInsert < paperRect.Right; n++)
			{
				d = gap;

				// d is the spacing after this bar: gap, plus 3 at a divider, and none after the
				// last bar.
				if (n == w-1)
					d = 0;
				else if ((dividerEvery > 0) && ((n+1)%dividerEvery == 0))
					d += 3;

				if (!ValueOnly)
				{
					barPositioning[n].Bottom = paperRect;
					barPositioning[n].Top = paperRect;
					barPositioning[n].Bar = paperRect;

					barPositioning[n].Bar.X = nextInsert;
					barPositioning[n].Bar.Width = actualBarWidth;
					// The bar and its trailing gap are clipped to the right edge of paperRect.
					if (barPositioning[n].Bar.Right > paperRect.Right)
						barPositioning[n].Bar.Width = paperRect.Right - barPositioning[n].Bar.Left;
						
					if (barPositioning[n].Bar.Right + d > paperRect.Right)
						d = paperRect.Right - barPositioning[n].Bar.Right;

					barPositioning[n].Top.X = barPositioning[n].Bar.X;
					barPositioning[n].Top.Width = barPositioning[n].Bar.Width;
					barPositioning[n].Bottom.X = barPositioning[n].Bar.X;
					barPositioning[n].Bottom.Width = barPositioning[n].Bar.Width;

					if (labelsEnabled || numbersEnabled)
					{
						if (numbersEnabled)
						{
							barPositioning[n].Number = barPositioning[n].Bottom;
							barPositioning[n].Number.Y = barPositioning[n].Bottom.Bottom+3;
							barPositioning[n].Number.Height = numberHeight - 6;
							// Number and label areas extend over the following gap, giving the
							// vertical text a little more room.
							barPositioning[n].Number.Width += gap;
						}
					
						if (labelsEnabled)
						{
							barPositioning[n].Label = barPositioning[n].Bottom;
							barPositioning[n].Label.Height = LABEL_HEIGHT;
							// Labels are pinned to the bottom of the whole display area, below the
							// numbers.
							barPositioning[n].Label.Y = DisplayRectangle.Bottom - LABEL_HEIGHT;
							barPositioning[n].Label.Width += gap;
						}
					}
				}

				if (!double.IsNaN(dArray[n]))
				{
					double f;
					int dp, db;

					// db is the pixel row where the bar ends. dp is the baseline row, moved up one
					// pixel when the value lies below zero or lands exactly on the baseline.
					f = leftScale.ValueToFraction(dArray[n]);
					db = (int)(paperRect.Bottom - f*paperRect.Height);
					if ((f < f0) || (db == dp0))
						dp = dp0-1;
					else
						dp = dp0;

					// Both ends outside on the same side give an empty bar. One end above the top
					// is clipped at paperRect.Y. One end below the bottom runs to
					// paperRect.Bottom. Otherwise the bar spans db to dp. Example: Bottom 120,
					// Height 100, f0 = 0 and f = 0.5 give dp0 = 121 and db = 70, so Y = 70 and
					// Height = 51.
					if ((f > 1.0 && f0 > 1.0) || (f < 0.0 && f0 < 0.0))
					{
						// Both entirely out of bounds...
						barPositioning[n].Bar.Y = 0;
						barPositioning[n].Bar.Height = 0;
					}
					else if (f > 1.0 || f0 > 1.0)
					{
						// One above the baseline...
						barPositioning[n].Bar.Y = paperRect.Y;
						if (f0 > 1.0)
							barPositioning[n].Bar.Height = (f < 0) ? paperRect.Bottom : db;
						else
							barPositioning[n].Bar.Height = (f0 < 0) ? paperRect.Bottom : dp;
						barPositioning[n].Bar.Height -= barPositioning[n].Bar.Y;
					}
					else if (f < 0.0 || f0 < 0.0)
					{
						// One below the baseline...
						barPositioning[n].Bar.Y = (f0 < 0) ? db : dp;
						barPositioning[n].Bar.Height = paperRect.Height - barPositioning[n].Bar.Y + paperRect.Top;
					}
					else if (dp < db)
					{
						// simple case...
						barPositioning[n].Bar.Y = dp;
						barPositioning[n].Bar.Height = db - dp + 1;
					}
					else
					{
						barPositioning[n].Bar.Y = db;
						barPositioning[n].Bar.Height = dp - db;
					}
				}
				else
				{
					barPositioning[n].Bar.Height = 0;
				}

				// Top and Bottom fill the rest of the column, so DrawBars can erase the old bar
				// without clearing the whole graph.
				barPositioning[n].Top.Height = barPositioning[n].Bar.Top - barPositioning[n].Top.Top;
				barPositioning[n].Bottom.Y = barPositioning[n].Bar.Bottom;
				barPositioning[n].Bottom.Height = paperRect.Bottom - barPositioning[n].Bottom.Y;

				nextInsert += actualBarWidth + d;
			}

			// True only when the loop ran out of elements rather than out of width.
			allVisible = (n>=w);
		}

		private void DrawScales(Graphics g)
		{
			Rectangle rt;

			rt = paperRect;

			if (leftScale.Enabled)
			{
				rt.X = DisplayRectangle.X - 1;
				rt.Width = leftScaleWidth;
				leftScale.Draw(g, rt, ScaleOrientations.Right, Font, 0);
			}

			if (rightScale.Enabled)
			{
				// When every bar fits, the right scale sits right after the last bar instead of at
				// the edge of paperRect.
				if (barPositioning != null && allVisible)
					rt.X = barPositioning[barPositioning.Length-1].Bar.Right;
				else
					rt.X = paperRect.Right;
				rt.Width = rightScaleWidth;
				rightScale.Draw(g, rt, ScaleOrientations.Right, Font, 0);
			}
		}

		private void DrawBars(Graphics g)
		{
			lock(this)
			{
				if (!crosshairsVisible)
					crosshairsMoved = false;

				if (!(krtValue is KineticaRT.Values.DoubleArray))
				{
					Rectangle r = paperRect;

					StringFormat f = new StringFormat();
					Brush b = new SolidBrush(ForeColor);
					
					if (allVisible && barPositioning != null)
						r.Width = barPositioning[barPositioning.Length-1].Bar.Right - paperRect.Right;

					f.Alignment = StringAlignment.Center;
					f.LineAlignment = StringAlignment.Center;

					g.DrawString("-||-", Font, b, r, f);
					b.Dispose();
					f.Dispose();
				}
				else if (barPositioning != null && barPositioning.Length > 0)
				{
					// Nothing is drawn unless something changed, the crosshair moved, or numbers
					// are both due and stale.
					if (propertyChanged || newValue || crosshairsMoved || (canUpdateNow && newNumber))
					{
						double[] dArray;
						Brush barBrush, labelBrush = null, numberBrush = null;
						Rectangle rt;
						Scale dividerScale;
						int dx, w, g0, n, z;
						StringFormat sf;
						string str;

						KineticaRT.Channels.NumericChannel src;
						System.Globalization.NumberFormatInfo nfi;
						string fmt;

						dArray = ((KineticaRT.Values.DoubleArray)krtValue).ToDoubleArray();
						barBrush = new SolidBrush(barColor);
						dividerScale = null;
						rt = paperRect;
						
						src = sourceChannel as KineticaRT.Channels.NumericChannel;
						// CurrentInfo is read-only, so a clone is needed before the source
						// channel's decimal digits can be set.
						nfi = (System.Globalization.NumberFormatInfo)System.Globalization.NumberFormatInfo.CurrentInfo.Clone();
						fmt = "N";
						if (src != null)
						{
							nfi.NumberDecimalDigits = src.DecimalDigits;
							fmt = src.Format;
						}
						
						dx = paperRect.X;
						w = barPositioning.Length;
					
						sf = new StringFormat();
						sf.FormatFlags = StringFormatFlags.DirectionVertical;
						sf.Alignment = StringAlignment.Near;
						sf.LineAlignment = StringAlignment.Far;
					
						if (numbersEnabled)
							numberBrush = new SolidBrush(numberColor);
						
						if (labelsEnabled && propertyChanged)
							labelBrush = new SolidBrush(labelColor);

						// A divider scale is picked only for redraws that repaint the gaps. The
						// left scale takes priority, and with no enabled scale no divider ticks
						// are drawn.
						if (propertyChanged || crosshairsMoved)
							if (dividerEvery > 0 && dividerEvery < barPositioning.Length)
							{
								if (leftScale.Enabled)
									dividerScale = leftScale;
								else if (rightScale.Enabled)
									dividerScale = rightScale;
							}

						// z is the right limit for drawing: the last bar's right edge when all
						// bars fit, otherwise paperRect.Right.
						z = (allVisible) ? barPositioning[barPositioning.Length-1].Bar.Right : paperRect.Right;
						
						for (n=0; (n<w && dx<z); n++)
						{
							g0 = gap;
							// Matches the spacing in CalcBarRects: 3 extra pixels after every
							// DividerEvery-th bar except the last.
							if (n+1 < w && dividerEvery > 0 && (n+1)%dividerEvery==0)
								g0 = gap+3;

							if (propertyChanged || newValue || crosshairsMoved)
							{
								if (barPositioning[n].Bar.Height > 0)
									g.FillRectangle(barBrush, barPositioning[n].Bar);
								if (barPositioning[n].Top.Height > 0)
									g.FillRectangle(backBrush, barPositioning[n].Top);
								if (barPositioning[n].Bottom.Height > 0)
									g.FillRectangle(backBrush, barPositioning[n].Bottom);
							}
							
							if (propertyChanged || crosshairsMoved)
							{
								rt.X = barPositioning[n].Bar.Right;
								rt.Width = g0;
								if (rt.Right > z)
									rt.Width = z - rt.Left;

								if (rt.Width > 0)
								{
									g.FillRectangle(backBrush, rt);
									if (g0 > gap)
										DrawDivider(g, rt, dividerScale);
								}

								if (labelsEnabled && labelBrush != null)
								{
									g.FillRectangle(backBrush, barPositioning[n].Label);
									g.DrawString(n.ToString(), textFont, labelBrush, barPositioning[n].Label, sf);
								}							
							}

							if (src != null)
							{
								try
								{
									// The source channel's format string is used; a format it
									// rejects falls back to the default ToString.
									str = dArray[n].ToString(fmt, nfi);
								}
								catch(FormatException)
								{
									str = dArray[n].ToString();
								}
							}
							else
								str = dArray[n].ToString();
							
							// Numbers are drawn only when the throttle in Repaint allows.
							// newNumber stays set until then, so a value that arrives between
							// ticks is shown on a later paint.
							if (numbersEnabled && canUpdateNow)
							{
								g.FillRectangle(backBrush, barPositioning[n].Number);
								g.DrawString(str, textFont, numberBrush, barPositioning[n].Number, sf);
							}

							dx = barPositioning[n].Bar.Right + g0;
						}

						if (canUpdateNow)
							newNumber = false;

						barBrush.Dispose();
						if (labelBrush != null) labelBrush.Dispose();
						if (numberBrush != null) numberBrush.Dispose();
						sf.Dispose();
					}
				}

				// All change flags are cleared after each draw, so the next paint draws only new
				// changes.
				propertyChanged = false;
				canUpdateNow = false;
				newValue = false;
				
				if (crosshairsVisible)
				{
					// The crosshair is drawn on every paint, over the bars, as a checkered line in
					// the bar and background colors.
					Brush xhair_hatchBrush = new HatchBrush(HatchStyle.LargeCheckerBoard, BackColor, barColor);
					Pen xhair_pen = new Pen(xhair_hatchBrush, 1);
					int dx = (allVisible && barPositioning != null) ? barPositioning[barPositioning.Length-1].Bar.Right - 1 : paperRect.Right - 1;

					g.DrawLine(xhair_pen, paperRect.X, crosshairsYPos, dx, crosshairsYPos);
					xhair_hatchBrush.Dispose();
					xhair_pen.Dispose();
				}

				crosshairsMoved = false;
			}
		}

		private void DrawDivider(Graphics g, Rectangle Rect, Scale BaseScale)
		{
			if (BaseScale == null)
				return;

			// A vertical line runs down the middle of the divider gap, and tick marks go from one
			// pixel left of it to 3 pixels right.
			int dx = Rect.X + Rect.Width/2;
			Pen p = new Pen(BaseScale.Color, 1);

			g.DrawLine(p, dx, Rect.Top, dx, Rect.Bottom);

			dx--;

			double range = BaseScale.Maximum-BaseScale.Minimum;
			if (range > 0)
			{
				int dy, gap;
				int lDx = dx+3;
				double v, d;

				d = BaseScale.MajorMarksRepeat/(double)BaseScale.MinorMarksDivisions;
				// Steps back from MajorMarksStart by MajorMarksRepeat until it is at or below
				// Minimum, so the walk starts at the lowest mark position.
				for (v=BaseScale.MajorMarksStart; v>BaseScale.Minimum; v-=BaseScale.MajorMarksRepeat) ;
				
				gap = 0;
				while (v <= BaseScale.Maximum)
				{
					double f;

					f = (v-BaseScale.Minimum)/range;
					dy = (int)(Rect.Bottom - (Rect.Height*f));

					// The loop steps in minor intervals, and gap counts down so that only major
					// marks get a tick. Example: range 0 to 100, start 20, repeat 20, 4 divisions
					// gives ticks at 20, 40, 60, 80 and 100.
					if (v < BaseScale.MajorMarksStart-VERY_SMALL_DOUBLE || gap != 0)
					{
						if (gap == 0) gap = BaseScale.MinorMarksDivisions;
					}
					else
					{
						if (dy < Rect.Bottom)
							g.DrawLine(p, dx, dy, lDx, dy);

						gap = BaseScale.MinorMarksDivisions;
					}
					v += d;
					gap--;
				}
			}

			p.Dispose();
		}

		private void MoveCrosshairs(int YPos)
		{
			if (crosshairsVisible)
			{
				int dp;
								
				// Keeps the line inside paperRect. With Top 20 and Bottom 120, y = 150 becomes 119
				// and y = 5 becomes 20.
				if (YPos >= paperRect.Bottom)
					dp = paperRect.Bottom - 1;
					
				else if (YPos < paperRect.Top)
					dp = paperRect.Top;
				
				else
					dp = YPos;
						
				if (dp != crosshairsYPos)
				{
					crosshairsYPos = dp;
					crosshairsMoved = true;
					AddToQueue(false);
				}
			}
		}
		
		private void SetFormat()
		{
			if (useSourceFormat)
			{
				KineticaRT.Channels.IInfoChannel info = sourceChannel as KineticaRT.Channels.IInfoChannel;
				
				if (info != null)
				{
					ToolTipText = (info.ToolTip != null) ? info.ToolTip : "";
					KineticaRT.Channels.INumericChannel num = info as KineticaRT.Channels.INumericChannel;
					if (num != null)
					{
						leftScale.Minimum = num.Minimum;
						rightScale.Minimum = num.Minimum;
						leftScale.Maximum = num.Maximum;
						rightScale.Maximum = num.Maximum;
					}
				}
			}
		}
		
		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				// The menu is created on first use, with one Crosshairs item whose check mark
				// mirrors the current state.
				if (ContextMenu == null)
					ContextMenu = new System.Windows.Forms.ContextMenu(new MenuItem[] {new MenuItem("Crosshairs", new EventHandler(OnClickMenuCrosshairs))});

				ContextMenu.MenuItems[0].Checked = crosshairsVisible;
				ContextMenu.Show(this, new Point(e.X, e.Y));
			}
			else if ((e.Button == MouseButtons.Left) && (crosshairsVisible))
			{
				// Capturing the mouse lets a drag keep moving the line even outside the control,
				// until OnMouseUp releases it.
				Capture = true;
				MoveCrosshairs(e.Y);
			}
			
			base.OnMouseDown (e);
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			if (Capture && crosshairsVisible)
			{
				MoveCrosshairs(e.Y);
			}
			base.OnMouseMove (e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			if (Capture)
			{
				Capture = false;
			}
			base.OnMouseUp (e);
		}

		private void OnClickMenuCrosshairs(object sender, EventArgs e)
		{
			crosshairsVisible = !crosshairsVisible;
			// This positions a newly shown line at the cursor; it does nothing when the line was
			// just hidden.
			MoveCrosshairs(PointToClient(Control.MousePosition).Y);
			if (!crosshairsVisible)
			{
				// Hiding needs a forced redraw so the bars repaint over the old line.
				crosshairsMoved = true;
				AddToQueue(true);
			}
		}
		
		protected override void OnDragEnter (DragEventArgs e)
		{
			if (AllowDrop && e.Data.GetDataPresent(DataFormats.Text))
				e.Effect = DragDropEffects.Copy;
			else
				e.Effect = DragDropEffects.None;
			base.OnDragEnter (e);
		}

		protected override void OnDragDrop (DragEventArgs e)
		{
			if (AllowDrop && e.Data.GetDataPresent(DataFormats.Text))
			{
				// Dropped text is treated as a channel name and resolved through the Source
				// setter.
				Source = e.Data.GetData(DataFormats.Text).ToString();
			}
			base.OnDragDrop (e);
		}

		private void OnValueChanged(KineticaRT.Channels.IChannel sender, KineticaRT.Values.Value v)
		{
			// The passed value is ignored; the channel's current Value is read instead.
			Value = sender.Value;
		}

		private void OnSourcePropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Changes other than Value may alter tooltip or range, so the format is copied again.
			if (e.PropertyName != "Value")
				SetFormat();
		}
		
		protected override void OnPropertyChanged(string propertyName)
		{
			// Value changes are excluded so that new data redraws bars without forcing a full
			// property redraw.
			if (propertyName != "Value") propertyChanged = true;
			base.OnPropertyChanged(propertyName);
		}

		protected override void OnChildPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// A scale change can alter widths and ranges, so layout and a full redraw are both
			// needed.
			recalculateRequired = true;
			propertyChanged = true;
			AddToQueue(false);
		}

		public override void Connect()
		{
			// Resolves the stored Source name into a channel; an empty name leaves any current
			// channel attached.
			if (source != "")
				SourceChannel = OnObjectSearch(source) as KineticaRT.Channels.IChannel;

			if (leftScale != null) leftScale.Connect();
			if (rightScale != null) rightScale.Connect ();
		}

		public override void Disconnect()
		{
			// Going through the setter unsubscribes both handlers from the channel.
			if (sourceChannel != null)
				SourceChannel = null;

			if (leftScale != null) leftScale.Disconnect();
			if (rightScale != null) rightScale.Disconnect();
		}
	}
}
