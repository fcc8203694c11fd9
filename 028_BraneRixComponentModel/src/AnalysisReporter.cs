using System;

namespace BraneRix.ComponentModel
{
	/// <summary>
	/// Event handler for analysis events
	/// </summary>
	/// <param name="sender">Event sender</param>
	/// <param name="e">Analysis event args</param>
	public delegate void AnalysisEventHandler(object sender, AnalysisEventArgs e);

	/// <summary>
	/// Used for reporting progress and messages during analysis
	/// </summary>
	public interface IAnalysisReporter
	{
		/// <summary>
		/// Start loading a recording
		/// </summary>
		void OnStartLoadRecording();

		/// <summary>
		/// Finnish loading a recording
		/// </summary>
		void OnEndLoadRecording();

		/// <summary>
		/// Start initialization
		/// </summary>
		void OnStartInitialize();

		/// <summary>
		/// Initialization failed
		/// </summary>
		void OnInitializationFailed();

		/// <summary>
		/// Start analysis
		/// </summary>
		void OnStartAnalysis();

		/// <summary>
		/// Analysis failed
		/// </summary>
		void OnAnalysisFailed();

		/// <summary>
		/// Progress update
		/// </summary>
		/// <param name="progress">Current progress.</param>
		void OnProgressUpdate(double progress);

		/// <summary>
		/// Complete analysis
		/// </summary>
		void OnAnalysisComplete();
	}
}
