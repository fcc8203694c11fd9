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
        private sealed class Collected : List<IParameter>, IParameters
        {
            public event EventHandler Modified { add { } remove { } }
            public IParameter GetByName(string name) => throw new NotSupportedException();
            public IParameter Get(string definition) => this.First(p => p.Definition == definition);
            public IEnumerable<string> Categories => throw new NotSupportedException();
            public IParameter Parse(string code) => throw new NotSupportedException();
            public void Initialize() { }
            public void RaiseModifiedChanged() { }
            public void SaveParameter(CustomParameter parameter, CustomParameter inputParameter) => throw new NotSupportedException();
            public IList<CustomParameter> GetExportableItems() => throw new NotSupportedException();
            void IParameters.Remove(IParameter parameter) => Remove(parameter);
        }

        [Fact]
        public void SubjectDateOfBirthIsWrittenAndReadThroughTheRegistration()
        {
            var parameters = new Collected();
            GeneralParameters.RegisterParameters(parameters);
            var dob = (SubjectInfoWriteableParameter)parameters.Get("SubjectDOB");
            var subject = new SubjectInfo();

            dob.SetValue(subject, new DateTime(1970, 5, 17));
            Assert.Equal(new DateTime(1970, 5, 17).ToShortDateString(), dob.GetValue(subject));
            dob.SetValue(subject, "not a date");          // unparseable text keeps the date
            Assert.Equal(new DateTime(1970, 5, 17), subject.DateOfBirth);
            dob.SetValue(subject, null);                  // null clears it
            Assert.Null(subject.DateOfBirth);
            Assert.Equal("", dob.GetValue(subject));
        }
    }
}
