/*
 * Holds an Expression alongside a predicate that tests double values.
 */
using System;
using Lorvitor.ComponentModel;

internal sealed partial class FilterCache
{
    private Expression expression;
    private Func<double, bool> predicate;
}
