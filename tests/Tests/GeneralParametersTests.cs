/*
 * Registers the general parameters into a Parameters object built on an application whose
 * recording indexer supplies custom subject fields. It then writes and reads a subject's date of
 * birth and weight through the registered parameters. Registered is internal, so other test
 * classes can reuse it with their own registration method.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BraneRix.DataEngine;
using Lorvitor.ComponentModel;
using Lorvitor.DynamicParameters;
using Lorvitor.ParameterLibrary;
using Lorvitor.ParameterLibrary.Models;
using Xunit;

namespace Tests
{
    public class GeneralParametersTests
    {
        /// <summary>The Parameters, the application's set (nothing stored, no custom subject field), holding what the
        /// registration adds.</summary>
        internal static Lorvitor.ApplicationModel.Parameters Registered(Action<IParameters> register)
        {
            // The indexer answers get_CustomFields with an empty MemoryCustomSubjectFields; the
            // application below answers get_RecordingIndexer with that indexer.
            var indexer = Answering<Lorvitor.ApplicationModel.IRecordingIndexer>.Make(new Dictionary<string, object> { ["get_CustomFields"] = new MemoryCustomSubjectFields(null) });
            var parameters = new Lorvitor.ApplicationModel.Parameters(Answering<Lorvitor.ApplicationModel.IApplication>.Make(new Dictionary<string, object> { ["get_RecordingIndexer"] = indexer }), null);
            // Registration runs after the Parameters object is built, so Get can find what it
            // added.
            register(parameters);
            return parameters;
        }

        [Fact]
        public void SubjectDateOfBirthIsWrittenAndReadThroughTheRegistration()
        {
            var parameters = Registered(GeneralParameters.RegisterParameters);
            var dob = (SubjectInfoWriteableParameter)parameters.Get("SubjectDOB");
            var subject = new SubjectInfo();

            dob.SetValue(subject, new DateTime(1970, 5, 17));
            // GetValue returns the date as ToShortDateString text, so the expected value uses the
            // same culture formatting.
            Assert.Equal(new DateTime(1970, 5, 17).ToShortDateString(), dob.GetValue(subject));
            // unparseable text keeps the date
            dob.SetValue(subject, "not a date");
            Assert.Equal(new DateTime(1970, 5, 17), subject.DateOfBirth);
            // null clears it
            dob.SetValue(subject, null);
            Assert.Null(subject.DateOfBirth);
            Assert.Equal("", dob.GetValue(subject));
        }

        [Fact]
        public void SubjectWeightIsWrittenAndReadInTheSettingsUnits()
        {
            var parameters = Registered(GeneralParameters.RegisterParameters);
            var weight = (SubjectInfoSettingsWriteableParameter)parameters.Get("SubjectWeight");
            var subject = new SubjectInfo();
            // Every GetIntValue call returns 0, whatever its arguments. With that setting, 80
            // written comes back as 80.
            var metric = Answering<ICommonAppSettings>.Make(new Dictionary<string, object> { ["GetIntValue"] = (Func<object[], object>)(a => 0) });

            weight.SetValue(subject, metric, 80.0);
            Assert.Equal(80.0, subject.Weight, 9);
            Assert.Equal(80.0, (double)weight.GetValue(subject, metric), 9);
            // The value is also accepted as text: "72.5" is parsed and stored as 72.5.
            weight.SetValue(subject, metric, "72.5");
            Assert.Equal(72.5, subject.Weight, 9);
        }
    }
}
