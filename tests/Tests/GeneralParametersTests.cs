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
            var indexer = Answering<Lorvitor.ApplicationModel.IRecordingIndexer>.Make(new Dictionary<string, object> { ["get_CustomFields"] = new MemoryCustomSubjectFields(null) });
            var parameters = new Lorvitor.ApplicationModel.Parameters(Answering<Lorvitor.ApplicationModel.IApplication>.Make(new Dictionary<string, object> { ["get_RecordingIndexer"] = indexer }), null);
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
            Assert.Equal(new DateTime(1970, 5, 17).ToShortDateString(), dob.GetValue(subject));
            // unparseable text keeps the date
            dob.SetValue(subject, "not a date");
            Assert.Equal(new DateTime(1970, 5, 17), subject.DateOfBirth);
            // null clears it
            dob.SetValue(subject, null);
            Assert.Null(subject.DateOfBirth);
            Assert.Equal("", dob.GetValue(subject));
        }
    }
}
