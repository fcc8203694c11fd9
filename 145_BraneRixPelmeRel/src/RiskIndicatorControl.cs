/*
 * Draws a four-band risk bar for the current AHI, ODI and age values by handing them to a
 * RiskIndicatorRenderer. OnPaint and outside callers both go through DrawTo, and the AHIValue,
 * ODIValue and Age setters invalidate the control so the bar is redrawn with the new value.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;
using System.Drawing;
using BraneRix.PelmeRel.Resources;
using System.ComponentModel;
using BraneRix.UI.Core;

namespace BraneRix.PelmeRel
{
	public class RiskIndicatorControl : System.Windows.Forms.UserControl
	{
		private float _ahiValue;
		private float _odiValue;
		private bool _drawBorder;
		/// <summary>
		/// Used as the age until Age is set.
		/// </summary>
		private int _age=50;
		public RiskIndicatorControl()
		{
			this.DoubleBuffered = true;
		}

		/// <summary>
		/// Takes the target Graphics as a parameter so the same drawing can go to a surface other
		/// than the screen; isPrinting is passed through to the renderer unchanged.
		/// </summary>
		public void DrawTo(Graphics canvas, bool isPrinting)
		{
			try
			{
				//Draw the risk control bar
				Rectangle clientRect = this.ClientRectangle;
				BraneRix.UI.Core.RiskIndicatorRenderer riskRenderer = new BraneRix.UI.Core.RiskIndicatorRenderer();
				riskRenderer.DrawBorder = _drawBorder;
				
				// Shrinks the bar by 30 pixels on the left and right, so a 350-wide control draws
				// into a 290-wide area starting at x = 30.
				clientRect.Inflate(-30,0);
				string[] riskNames = new string[] {Resources.Strings.RiskFactorNormal,Resources.Strings.RiskFactorMild,Resources.Strings.RiskFactorModerate,Resources.Strings.RiskFactorSevere};
				// One value per name, in the same order, rising to 1.0.
				float[] riskvalues = new float[]{0.1f,0.3f,0.6f,1.0f};
				riskRenderer.Draw(canvas, clientRect, riskNames, riskvalues, _ahiValue, _odiValue, _age, isPrinting);
			}
			catch
			{
			}
		}
		
		protected override void OnPaint(PaintEventArgs e)
		{
			DrawTo(e.Graphics, false);
		}
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)] 
		public float AHIValue
		{
			get {return _ahiValue;}
			set {_ahiValue = value; Invalidate();}
		}
		
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)] 
		public float ODIValue
		{
			get {return _odiValue;}
			set {_odiValue = value; Invalidate();}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)] 
		public int Age
		{
			get {return _age;}
			set {_age = value; Invalidate();}
		}

		public bool DrawBorder
		{
			get {return _drawBorder;}
			set {_drawBorder = value;}
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// RiskIndicatorControl
			// 
			this.Name = "RiskIndicatorControl";
			this.Size = new System.Drawing.Size(350, 337);
			this.ResumeLayout(false);
			
		}
		#endregion
	}
}
