/*
 * Holds one link method call and renders it as text. The output has the form "method(filter,
 * LinkRelation:x, Seconds:a, Seconds:b)", with seconds in invariant culture.
 */
using System.Linq;
using Lorvitor.ComponentModel;
using static Lorvitor.ComponentModel.Period;

namespace Lorvitor.ParameterLibrary.Core
{
  class LinkCondition
  {
    private string _method;
    private string[] _filterDefs;
    private LinkRelation _relation;
    private double[] _secondsParams;

    public LinkCondition(string method, string[] filterDefs, LinkRelation relation, params double[] secondsParams)
    {
      _method = method;
      _filterDefs = filterDefs;
      _relation = relation;
      _secondsParams = secondsParams;
    }

    public override string ToString()
    {
      var seconds = string.Join(", ", _secondsParams.Select(FilterArgument.StringFromSeconds).ToArray());
      // The filter definitions are wrapped in a one-element jagged array; seconds 2 and 5 render
      // as "Seconds:2, Seconds:5".
      return string.Format("{0}({1}, {2}, {3})", _method, 
        TypeBasedFilter.AsFilterDefinition(new[] { _filterDefs }), FilterArgument.StringFrom(_relation), seconds);
    }
  }
}
