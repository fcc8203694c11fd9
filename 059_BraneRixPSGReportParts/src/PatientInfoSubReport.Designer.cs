using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using Lorvitor.ApplicationModel;
using Lorvitor.ComponentModel;
using Lorvitor.ApplicationModel;
using ReportFormat = BraneRix.ComponentModel.ReportFormat;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;
namespace BraneRix.PSGReportParts {
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using Lorvitor.ApplicationModel;
using BraneRix.ComponentModel;
using DataDynamics.ActiveReports;
using DataDynamics.ActiveReports.Document;

/// <remarks>
/// Summary description for PatientInfoSubReport.
/// </remarks>
/// <summary>
/// Summary description for PatientInfoSubReport.
/// </summary>
partial class PatientInfoSubReport
{
	#region ActiveReport Designer generated code
	private DataDynamics.ActiveReports.Detail PatientInfo = null;
	private System.ComponentModel.Container components = null;

    private static class Schema
    {
      internal const string UnitSystem = "UnitSystem";
      internal const string Space = " ";
    }

    private DataDynamics.ActiveReports.Label _nameLabel;

    private DataDynamics.ActiveReports.Label _idLabel;

    private DataDynamics.ActiveReports.Label _addressLabel;

    private DataDynamics.ActiveReports.Label _cityLabel;

    private DataDynamics.ActiveReports.Label _emailLabel;

    private DataDynamics.ActiveReports.Label _dateOfBirthLabel;

    private DataDynamics.ActiveReports.Label _ageLabel;

    private DataDynamics.ActiveReports.Label _heightLabel;
    private DataDynamics.ActiveReports.Label _genderLabel;
    private DataDynamics.ActiveReports.Label label5;
    private DataDynamics.ActiveReports.Label label6;

    private DataDynamics.ActiveReports.TextBox _nameTextBox;

    private DataDynamics.ActiveReports.TextBox _idTextBox;

    private DataDynamics.ActiveReports.TextBox _addressTextBox;

    private DataDynamics.ActiveReports.TextBox _cityTextBox;

    private DataDynamics.ActiveReports.TextBox _emailTextBox;

    private DataDynamics.ActiveReports.TextBox _dateOfBirthTextBox;

    private DataDynamics.ActiveReports.TextBox _ageTextBox;

    private DataDynamics.ActiveReports.TextBox _genderTextBox;

    private DataDynamics.ActiveReports.TextBox _heightTextBox;

    private DataDynamics.ActiveReports.TextBox _weightTextBox;

    private DataDynamics.ActiveReports.TextBox _BMITextBox;

    private DataDynamics.ActiveReports.Label label2;

    private DataDynamics.ActiveReports.TextBox _phoneTextBox;

    private DataDynamics.ActiveReports.TextBox _zipCodeTextBox;

    private DataDynamics.ActiveReports.Label label3;

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && (components != null))
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PatientInfoSubReport));
			this._nameLabel = new DataDynamics.ActiveReports.Label();
			this._idLabel = new DataDynamics.ActiveReports.Label();
			this._addressLabel = new DataDynamics.ActiveReports.Label();
			this._cityLabel = new DataDynamics.ActiveReports.Label();
			this._emailLabel = new DataDynamics.ActiveReports.Label();
			this._dateOfBirthLabel = new DataDynamics.ActiveReports.Label();
			this._ageLabel = new DataDynamics.ActiveReports.Label();
			this._heightLabel = new DataDynamics.ActiveReports.Label();
			this._genderLabel = new DataDynamics.ActiveReports.Label();
			this.label5 = new DataDynamics.ActiveReports.Label();
			this.label6 = new DataDynamics.ActiveReports.Label();
			this._nameTextBox = new DataDynamics.ActiveReports.TextBox();
			this._idTextBox = new DataDynamics.ActiveReports.TextBox();
			this._addressTextBox = new DataDynamics.ActiveReports.TextBox();
			this._cityTextBox = new DataDynamics.ActiveReports.TextBox();
			this._emailTextBox = new DataDynamics.ActiveReports.TextBox();
			this._dateOfBirthTextBox = new DataDynamics.ActiveReports.TextBox();
			this._ageTextBox = new DataDynamics.ActiveReports.TextBox();
			this._genderTextBox = new DataDynamics.ActiveReports.TextBox();
			this._heightTextBox = new DataDynamics.ActiveReports.TextBox();
			this._weightTextBox = new DataDynamics.ActiveReports.TextBox();
			this._BMITextBox = new DataDynamics.ActiveReports.TextBox();
			this.label2 = new DataDynamics.ActiveReports.Label();
			this._phoneTextBox = new DataDynamics.ActiveReports.TextBox();
			this._zipCodeTextBox = new DataDynamics.ActiveReports.TextBox();
			this.label3 = new DataDynamics.ActiveReports.Label();
			this.PatientInfo = new DataDynamics.ActiveReports.Detail();
			((System.ComponentModel.ISupportInitialize)(this._nameLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._idLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._addressLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._cityLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._emailLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._dateOfBirthLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._ageLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._heightLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._genderLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._nameTextBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._idTextBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._addressTextBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._cityTextBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._emailTextBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._dateOfBirthTextBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._ageTextBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._genderTextBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._heightTextBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._weightTextBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._BMITextBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._phoneTextBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this._zipCodeTextBox)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.label3)).BeginInit();

      

			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			// 
			// _nameLabel
			// 
			this._nameLabel.Border.BottomColor = System.Drawing.Color.Black;
			this._nameLabel.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._nameLabel.Border.LeftColor = System.Drawing.Color.Black;
			this._nameLabel.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._nameLabel.Border.RightColor = System.Drawing.Color.Black;
			this._nameLabel.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._nameLabel.Border.TopColor = System.Drawing.Color.Black;
			this._nameLabel.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._nameLabel.Height = 0.1875F;
			this._nameLabel.HyperLink = null;
			this._nameLabel.Left = 0.125F;
			this._nameLabel.Name = "_nameLabel";
			this._nameLabel.Style = "ddo-char-set: 0; text-align: right; font-size: 9.75pt; ";
			this._nameLabel.Text = "Name:";
			this._nameLabel.Top = 0.0625F;
			this._nameLabel.Width = 1.125F;
			// 
			// _idLabel
			// 
			this._idLabel.Border.BottomColor = System.Drawing.Color.Black;
			this._idLabel.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._idLabel.Border.LeftColor = System.Drawing.Color.Black;
			this._idLabel.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._idLabel.Border.RightColor = System.Drawing.Color.Black;
			this._idLabel.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._idLabel.Border.TopColor = System.Drawing.Color.Black;
			this._idLabel.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._idLabel.Height = 0.1875F;
			this._idLabel.HyperLink = null;
			this._idLabel.Left = 0.125F;
			this._idLabel.Name = "_idLabel";
			this._idLabel.Style = "ddo-char-set: 0; text-align: right; font-size: 9.75pt; ";
			this._idLabel.Text = "ID:";
			this._idLabel.Top = 0.3125F;
			this._idLabel.Width = 1.125F;
			// 
			// _addressLabel
			// 
			this._addressLabel.Border.BottomColor = System.Drawing.Color.Black;
			this._addressLabel.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._addressLabel.Border.LeftColor = System.Drawing.Color.Black;
			this._addressLabel.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._addressLabel.Border.RightColor = System.Drawing.Color.Black;
			this._addressLabel.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._addressLabel.Border.TopColor = System.Drawing.Color.Black;
			this._addressLabel.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._addressLabel.Height = 0.1875F;
			this._addressLabel.HyperLink = null;
			this._addressLabel.Left = 0.125F;
			this._addressLabel.Name = "_addressLabel";
			this._addressLabel.Style = "ddo-char-set: 0; text-align: right; font-size: 9.75pt; ";
			this._addressLabel.Text = "Adress:";
			this._addressLabel.Top = 0.5625F;
			this._addressLabel.Width = 1.125F;
			// 
			// _cityLabel
			// 
			this._cityLabel.Border.BottomColor = System.Drawing.Color.Black;
			this._cityLabel.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._cityLabel.Border.LeftColor = System.Drawing.Color.Black;
			this._cityLabel.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._cityLabel.Border.RightColor = System.Drawing.Color.Black;
			this._cityLabel.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._cityLabel.Border.TopColor = System.Drawing.Color.Black;
			this._cityLabel.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._cityLabel.Height = 0.1875F;
			this._cityLabel.HyperLink = null;
			this._cityLabel.Left = 0.125F;
			this._cityLabel.Name = "_cityLabel";
			this._cityLabel.Style = "ddo-char-set: 0; text-align: right; font-size: 9.75pt; ";
			this._cityLabel.Text = "City:";
			this._cityLabel.Top = 0.8125F;
			this._cityLabel.Width = 1.125F;
			// 
			// _emailLabel
			// 
			this._emailLabel.Border.BottomColor = System.Drawing.Color.Black;
			this._emailLabel.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._emailLabel.Border.LeftColor = System.Drawing.Color.Black;
			this._emailLabel.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._emailLabel.Border.RightColor = System.Drawing.Color.Black;
			this._emailLabel.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._emailLabel.Border.TopColor = System.Drawing.Color.Black;
			this._emailLabel.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._emailLabel.Height = 0.1875F;
			this._emailLabel.HyperLink = null;
			this._emailLabel.Left = 0.125F;
			this._emailLabel.Name = "_emailLabel";
			this._emailLabel.Style = "ddo-char-set: 0; text-align: right; font-size: 9.75pt; ";
			this._emailLabel.Text = "E-Mail";
			this._emailLabel.Top = 1.3125F;
			this._emailLabel.Width = 1.125F;
			// 
			// _dateOfBirthLabel
			// 
			this._dateOfBirthLabel.Border.BottomColor = System.Drawing.Color.Black;
			this._dateOfBirthLabel.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._dateOfBirthLabel.Border.LeftColor = System.Drawing.Color.Black;
			this._dateOfBirthLabel.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._dateOfBirthLabel.Border.RightColor = System.Drawing.Color.Black;
			this._dateOfBirthLabel.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._dateOfBirthLabel.Border.TopColor = System.Drawing.Color.Black;
			this._dateOfBirthLabel.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._dateOfBirthLabel.Height = 0.1875F;
			this._dateOfBirthLabel.HyperLink = null;
			this._dateOfBirthLabel.Left = 3.625F;
			this._dateOfBirthLabel.Name = "_dateOfBirthLabel";
			this._dateOfBirthLabel.Style = "ddo-char-set: 0; text-align: right; font-size: 9.75pt; ";
			this._dateOfBirthLabel.Text = "Date Of Birth:";
			this._dateOfBirthLabel.Top = 0.0625F;
			this._dateOfBirthLabel.Width = 1.125F;
			// 
			// _ageLabel
			// 
			this._ageLabel.Border.BottomColor = System.Drawing.Color.Black;
			this._ageLabel.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._ageLabel.Border.LeftColor = System.Drawing.Color.Black;
			this._ageLabel.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._ageLabel.Border.RightColor = System.Drawing.Color.Black;
			this._ageLabel.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._ageLabel.Border.TopColor = System.Drawing.Color.Black;
			this._ageLabel.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._ageLabel.Height = 0.1875F;
			this._ageLabel.HyperLink = null;
			this._ageLabel.Left = 3.625F;
			this._ageLabel.Name = "_ageLabel";
			this._ageLabel.Style = "ddo-char-set: 0; text-align: right; font-size: 9.75pt; ";
			this._ageLabel.Text = "Age:";
			this._ageLabel.Top = 0.3125F;
			this._ageLabel.Width = 1.125F;
			// 
			// _heightLabel
			// 
			this._heightLabel.Border.BottomColor = System.Drawing.Color.Black;
			this._heightLabel.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._heightLabel.Border.LeftColor = System.Drawing.Color.Black;
			this._heightLabel.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._heightLabel.Border.RightColor = System.Drawing.Color.Black;
			this._heightLabel.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._heightLabel.Border.TopColor = System.Drawing.Color.Black;
			this._heightLabel.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._heightLabel.Height = 0.1875F;
			this._heightLabel.HyperLink = null;
			this._heightLabel.Left = 3.625F;
			this._heightLabel.Name = "_heightLabel";
			this._heightLabel.Style = "ddo-char-set: 0; text-align: right; font-size: 9.75pt; ";
			this._heightLabel.Text = "Height:";
			this._heightLabel.Top = 0.8125F;
			this._heightLabel.Width = 1.125F;
			// 
			// _genderLabel
			// 
			this._genderLabel.Border.BottomColor = System.Drawing.Color.Black;
			this._genderLabel.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._genderLabel.Border.LeftColor = System.Drawing.Color.Black;
			this._genderLabel.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._genderLabel.Border.RightColor = System.Drawing.Color.Black;
			this._genderLabel.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._genderLabel.Border.TopColor = System.Drawing.Color.Black;
			this._genderLabel.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._genderLabel.Height = 0.1875F;
			this._genderLabel.HyperLink = null;
			this._genderLabel.Left = 3.625F;
			this._genderLabel.Name = "_genderLabel";
			this._genderLabel.Style = "ddo-char-set: 0; text-align: right; font-size: 9.75pt; ";
			this._genderLabel.Text = "Gender:";
			this._genderLabel.Top = 0.5625F;
			this._genderLabel.Width = 1.125F;
			// 
			// label5
			// 
			this.label5.Border.BottomColor = System.Drawing.Color.Black;
			this.label5.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label5.Border.LeftColor = System.Drawing.Color.Black;
			this.label5.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label5.Border.RightColor = System.Drawing.Color.Black;
			this.label5.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label5.Border.TopColor = System.Drawing.Color.Black;
			this.label5.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label5.Height = 0.1875F;
			this.label5.HyperLink = null;
			this.label5.Left = 3.625F;
			this.label5.Name = "label5";
			this.label5.Style = "ddo-char-set: 0; text-align: right; font-size: 9.75pt; ";
			this.label5.Text = "BMI:";
			this.label5.Top = 1.3125F;
			this.label5.Width = 1.125F;
			// 
			// label6
			// 
			this.label6.Border.BottomColor = System.Drawing.Color.Black;
			this.label6.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label6.Border.LeftColor = System.Drawing.Color.Black;
			this.label6.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label6.Border.RightColor = System.Drawing.Color.Black;
			this.label6.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label6.Border.TopColor = System.Drawing.Color.Black;
			this.label6.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label6.Height = 0.1875F;
			this.label6.HyperLink = null;
			this.label6.Left = 3.625F;
			this.label6.Name = "label6";
			this.label6.Style = "ddo-char-set: 0; text-align: right; font-size: 9.75pt; ";
			this.label6.Text = "Weight:";
			this.label6.Top = 1.0625F;
			this.label6.Width = 1.125F;
			// 
			// _nameTextBox
			// 
			this._nameTextBox.Border.BottomColor = System.Drawing.Color.Black;
			this._nameTextBox.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._nameTextBox.Border.LeftColor = System.Drawing.Color.Black;
			this._nameTextBox.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._nameTextBox.Border.RightColor = System.Drawing.Color.Black;
			this._nameTextBox.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._nameTextBox.Border.TopColor = System.Drawing.Color.Black;
			this._nameTextBox.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._nameTextBox.Height = 0.1875F;
			this._nameTextBox.Left = 1.3125F;
			this._nameTextBox.Name = "_nameTextBox";
			this._nameTextBox.Style = "";
			this._nameTextBox.Text = null;
			this._nameTextBox.Top = 0.0625F;
			this._nameTextBox.Width = 2.25F;
			// 
			// _idTextBox
			// 
			this._idTextBox.Border.BottomColor = System.Drawing.Color.Black;
			this._idTextBox.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._idTextBox.Border.LeftColor = System.Drawing.Color.Black;
			this._idTextBox.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._idTextBox.Border.RightColor = System.Drawing.Color.Black;
			this._idTextBox.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._idTextBox.Border.TopColor = System.Drawing.Color.Black;
			this._idTextBox.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._idTextBox.Height = 0.1875F;
			this._idTextBox.Left = 1.3125F;
			this._idTextBox.Name = "_idTextBox";
			this._idTextBox.Style = "";
			this._idTextBox.Text = null;
			this._idTextBox.Top = 0.3125F;
			this._idTextBox.Width = 2.25F;
			// 
			// _addressTextBox
			// 
			this._addressTextBox.Border.BottomColor = System.Drawing.Color.Black;
			this._addressTextBox.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._addressTextBox.Border.LeftColor = System.Drawing.Color.Black;
			this._addressTextBox.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._addressTextBox.Border.RightColor = System.Drawing.Color.Black;
			this._addressTextBox.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._addressTextBox.Border.TopColor = System.Drawing.Color.Black;
			this._addressTextBox.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._addressTextBox.Height = 0.1875F;
			this._addressTextBox.Left = 1.3125F;
			this._addressTextBox.Name = "_addressTextBox";
			this._addressTextBox.Style = "";
			this._addressTextBox.Text = null;
			this._addressTextBox.Top = 0.5625F;
			this._addressTextBox.Width = 2.25F;
			// 
			// _cityTextBox
			// 
			this._cityTextBox.Border.BottomColor = System.Drawing.Color.Black;
			this._cityTextBox.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._cityTextBox.Border.LeftColor = System.Drawing.Color.Black;
			this._cityTextBox.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._cityTextBox.Border.RightColor = System.Drawing.Color.Black;
			this._cityTextBox.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._cityTextBox.Border.TopColor = System.Drawing.Color.Black;
			this._cityTextBox.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._cityTextBox.Height = 0.1875F;
			this._cityTextBox.Left = 1.3125F;
			this._cityTextBox.Name = "_cityTextBox";
			this._cityTextBox.Style = "";
			this._cityTextBox.Text = null;
			this._cityTextBox.Top = 0.8125F;
			this._cityTextBox.Width = 2.25F;
			// 
			// _emailTextBox
			// 
			this._emailTextBox.Border.BottomColor = System.Drawing.Color.Black;
			this._emailTextBox.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._emailTextBox.Border.LeftColor = System.Drawing.Color.Black;
			this._emailTextBox.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._emailTextBox.Border.RightColor = System.Drawing.Color.Black;
			this._emailTextBox.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._emailTextBox.Border.TopColor = System.Drawing.Color.Black;
			this._emailTextBox.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._emailTextBox.Height = 0.1875F;
			this._emailTextBox.Left = 1.3125F;
			this._emailTextBox.Name = "_emailTextBox";
			this._emailTextBox.Style = "";
			this._emailTextBox.Text = null;
			this._emailTextBox.Top = 1.3125F;
			this._emailTextBox.Width = 2.25F;
			// 
			// _dateOfBirthTextBox
			// 
			this._dateOfBirthTextBox.Border.BottomColor = System.Drawing.Color.Black;
			this._dateOfBirthTextBox.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._dateOfBirthTextBox.Border.LeftColor = System.Drawing.Color.Black;
			this._dateOfBirthTextBox.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._dateOfBirthTextBox.Border.RightColor = System.Drawing.Color.Black;
			this._dateOfBirthTextBox.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._dateOfBirthTextBox.Border.TopColor = System.Drawing.Color.Black;
			this._dateOfBirthTextBox.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._dateOfBirthTextBox.Height = 0.1875F;
			this._dateOfBirthTextBox.Left = 4.8125F;
			this._dateOfBirthTextBox.Name = "_dateOfBirthTextBox";
			this._dateOfBirthTextBox.Style = "";
			this._dateOfBirthTextBox.Text = null;
			this._dateOfBirthTextBox.Top = 0.0625F;
			this._dateOfBirthTextBox.Width = 1.625F;
			// 
			// _ageTextBox
			// 
			this._ageTextBox.Border.BottomColor = System.Drawing.Color.Black;
			this._ageTextBox.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._ageTextBox.Border.LeftColor = System.Drawing.Color.Black;
			this._ageTextBox.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._ageTextBox.Border.RightColor = System.Drawing.Color.Black;
			this._ageTextBox.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._ageTextBox.Border.TopColor = System.Drawing.Color.Black;
			this._ageTextBox.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._ageTextBox.Height = 0.1875F;
			this._ageTextBox.Left = 4.8125F;
			this._ageTextBox.Name = "_ageTextBox";
			this._ageTextBox.Style = "";
			this._ageTextBox.Text = null;
			this._ageTextBox.Top = 0.3125F;
			this._ageTextBox.Width = 1.625F;
			// 
			// _genderTextBox
			// 
			this._genderTextBox.Border.BottomColor = System.Drawing.Color.Black;
			this._genderTextBox.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._genderTextBox.Border.LeftColor = System.Drawing.Color.Black;
			this._genderTextBox.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._genderTextBox.Border.RightColor = System.Drawing.Color.Black;
			this._genderTextBox.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._genderTextBox.Border.TopColor = System.Drawing.Color.Black;
			this._genderTextBox.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._genderTextBox.Height = 0.1875F;
			this._genderTextBox.Left = 4.8125F;
			this._genderTextBox.Name = "_genderTextBox";
			this._genderTextBox.Style = "";
			this._genderTextBox.Text = null;
			this._genderTextBox.Top = 0.5625F;
			this._genderTextBox.Width = 1.625F;
			// 
			// _heightTextBox
			// 
			this._heightTextBox.Border.BottomColor = System.Drawing.Color.Black;
			this._heightTextBox.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._heightTextBox.Border.LeftColor = System.Drawing.Color.Black;
			this._heightTextBox.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._heightTextBox.Border.RightColor = System.Drawing.Color.Black;
			this._heightTextBox.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._heightTextBox.Border.TopColor = System.Drawing.Color.Black;
			this._heightTextBox.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._heightTextBox.Height = 0.1875F;
			this._heightTextBox.Left = 4.8125F;
			this._heightTextBox.Name = "_heightTextBox";
			this._heightTextBox.Style = "";
			this._heightTextBox.Text = null;
			this._heightTextBox.Top = 0.8125F;
			this._heightTextBox.Width = 1.625F;
			// 
			// _weightTextBox
			// 
			this._weightTextBox.Border.BottomColor = System.Drawing.Color.Black;
			this._weightTextBox.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._weightTextBox.Border.LeftColor = System.Drawing.Color.Black;
			this._weightTextBox.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._weightTextBox.Border.RightColor = System.Drawing.Color.Black;
			this._weightTextBox.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._weightTextBox.Border.TopColor = System.Drawing.Color.Black;
			this._weightTextBox.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._weightTextBox.Height = 0.1875F;
			this._weightTextBox.Left = 4.8125F;
			this._weightTextBox.Name = "_weightTextBox";
			this._weightTextBox.Style = "";
			this._weightTextBox.Text = null;
			this._weightTextBox.Top = 1.0625F;
			this._weightTextBox.Width = 1.625F;
			// 
			// _BMITextBox
			// 
			this._BMITextBox.Border.BottomColor = System.Drawing.Color.Black;
			this._BMITextBox.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._BMITextBox.Border.LeftColor = System.Drawing.Color.Black;
			this._BMITextBox.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._BMITextBox.Border.RightColor = System.Drawing.Color.Black;
			this._BMITextBox.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._BMITextBox.Border.TopColor = System.Drawing.Color.Black;
			this._BMITextBox.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._BMITextBox.Height = 0.1875F;
			this._BMITextBox.Left = 4.8125F;
			this._BMITextBox.Name = "_BMITextBox";
			this._BMITextBox.Style = "";
			this._BMITextBox.Text = null;
			this._BMITextBox.Top = 1.3125F;
			this._BMITextBox.Width = 1.625F;
			// 
			// label2
			// 
			this.label2.Border.BottomColor = System.Drawing.Color.Black;
			this.label2.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label2.Border.LeftColor = System.Drawing.Color.Black;
			this.label2.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label2.Border.RightColor = System.Drawing.Color.Black;
			this.label2.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label2.Border.TopColor = System.Drawing.Color.Black;
			this.label2.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label2.Height = 0.1875F;
			this.label2.HyperLink = null;
			this.label2.Left = 0.125F;
			this.label2.Name = "label2";
			this.label2.Style = "ddo-char-set: 0; text-align: right; font-size: 9.75pt; ";
			this.label2.Text = "Phone:";
			this.label2.Top = 1.5625F;
			this.label2.Width = 1.125F;
			// 
			// _phoneTextBox
			// 
			this._phoneTextBox.Border.BottomColor = System.Drawing.Color.Black;
			this._phoneTextBox.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._phoneTextBox.Border.LeftColor = System.Drawing.Color.Black;
			this._phoneTextBox.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._phoneTextBox.Border.RightColor = System.Drawing.Color.Black;
			this._phoneTextBox.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._phoneTextBox.Border.TopColor = System.Drawing.Color.Black;
			this._phoneTextBox.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._phoneTextBox.Height = 0.1875F;
			this._phoneTextBox.Left = 1.3125F;
			this._phoneTextBox.Name = "_phoneTextBox";
			this._phoneTextBox.Style = "";
			this._phoneTextBox.Text = null;
			this._phoneTextBox.Top = 1.5625F;
			this._phoneTextBox.Width = 2.25F;
			// 
			// _zipCodeTextBox
			// 
			this._zipCodeTextBox.Border.BottomColor = System.Drawing.Color.Black;
			this._zipCodeTextBox.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._zipCodeTextBox.Border.LeftColor = System.Drawing.Color.Black;
			this._zipCodeTextBox.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._zipCodeTextBox.Border.RightColor = System.Drawing.Color.Black;
			this._zipCodeTextBox.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._zipCodeTextBox.Border.TopColor = System.Drawing.Color.Black;
			this._zipCodeTextBox.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this._zipCodeTextBox.Height = 0.1875F;
			this._zipCodeTextBox.Left = 1.3125F;
			this._zipCodeTextBox.Name = "_zipCodeTextBox";
			this._zipCodeTextBox.Style = "";
			this._zipCodeTextBox.Text = null;
			this._zipCodeTextBox.Top = 1.0625F;
			this._zipCodeTextBox.Width = 2.25F;
			// 
			// label3
			// 
			this.label3.Border.BottomColor = System.Drawing.Color.Black;
			this.label3.Border.BottomStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label3.Border.LeftColor = System.Drawing.Color.Black;
			this.label3.Border.LeftStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label3.Border.RightColor = System.Drawing.Color.Black;
			this.label3.Border.RightStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label3.Border.TopColor = System.Drawing.Color.Black;
			this.label3.Border.TopStyle = DataDynamics.ActiveReports.BorderLineStyle.None;
			this.label3.Height = 0.1875F;
			this.label3.HyperLink = null;
			this.label3.Left = 0.125F;
			this.label3.Name = "label3";
			this.label3.Style = "ddo-char-set: 0; text-align: right; font-size: 9.75pt; ";
			this.label3.Text = "Zip Code:";
			this.label3.Top = 1.0625F;
			this.label3.Width = 1.125F;
			// 
			// PatientInfo
			// 
			this.PatientInfo.ColumnSpacing = 0F;
			this.PatientInfo.Controls.AddRange(new DataDynamics.ActiveReports.ARControl[] {
            this._nameLabel,
            this._idLabel,
            this._addressLabel,
            this._cityLabel,
            this._emailLabel,
            this._dateOfBirthLabel,
            this._ageLabel,
            this._heightLabel,
            this._genderLabel,
            this.label5,
            this.label6,
            this._nameTextBox,
            this._idTextBox,
            this._addressTextBox,
            this._cityTextBox,
            this._emailTextBox,
            this._dateOfBirthTextBox,
            this._ageTextBox,
            this._genderTextBox,
            this._heightTextBox,
            this._weightTextBox,
            this._BMITextBox,
            this.label2,
            this._phoneTextBox,
            this._zipCodeTextBox,
            this.label3});
			this.PatientInfo.Height = 1.791667F;
			this.PatientInfo.Name = "PatientInfo";
            this.PatientInfo.Format += new System.EventHandler(this.OnSectionFormatData);
			// 
			// PatientInfoSubReport
			// 
			this.MasterReport = false;
			this.PageSettings.PaperHeight = 11F;
			this.PageSettings.PaperWidth = 8.5F;
			this.Sections.Add(this.PatientInfo);
			this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Arial; font-style: normal; text-decoration: none; font-weight: normal; font-s" +
						"ize: 10pt; color: Black; ", "Normal"));
			this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 16pt; font-weight: bold; ", "Heading1", "Normal"));
			this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-family: Times New Roman; font-size: 14pt; font-weight: bold; font-style: italic; ", "Heading2", "Normal"));
			this.StyleSheet.Add(new DDCssLib.StyleSheetRule("font-size: 13pt; font-weight: bold; ", "Heading3", "Normal"));
			((System.ComponentModel.ISupportInitialize)(this._nameLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._idLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._addressLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._cityLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._emailLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._dateOfBirthLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._ageLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._heightLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._genderLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._nameTextBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._idTextBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._addressTextBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._cityTextBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._emailTextBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._dateOfBirthTextBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._ageTextBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._genderTextBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._heightTextBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._weightTextBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._BMITextBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._phoneTextBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this._zipCodeTextBox)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.label3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
	}
	#endregion
}
}
