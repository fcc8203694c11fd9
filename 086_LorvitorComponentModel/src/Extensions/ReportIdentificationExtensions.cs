/*
 * Decides whether report descriptions, report template entries or snippets share an identity,
 * meaning the same name and category. Each overload passes its two name and category pairs to one
 * comparison.
 */
using System;

namespace Lorvitor.ComponentModel.Extensions
{
    public static class ReportIdentificationExtensions
    {
        public static bool HasSameIdentificationAs(this IReportDescription a, IReportDescription b)
        {
            return Compare(a.Name, a.Category, b.Name, b.Category);
        }

        public static bool HasSameIdentificationAs(this ReportTemplateEntry a, ReportTemplateEntry b)
        {
            return Compare(a.Name, a.Category, b.Name, b.Category);
        }

        public static bool HasIdentification(this ReportTemplateEntry a, string name, string category)
        {
            return Compare(a.Name, a.Category, name, category);
        }

        public static bool HasSameIdentificationAs(this ISnippetDescription a, ISnippetDescription b)
        {
            return Compare(a.Name, a.Category, b.Name, b.Category);
        }

        public static bool HasSameIdentificationAs(this SnippetEntry a, SnippetEntry b)
        {
            return Compare(a.Name, a.Category, b.Name, b.Category);
        }

        public static bool HasIdentification(this SnippetEntry a, string name, string category)
        {
            return Compare(a.Name, a.Category, name, category);
        }

        private static bool Compare(string nameA, string categoryA, string nameB, string categoryB)
        {
            // Names are compared after trimming, ignoring case under the current culture. A null
            // name equals only another null name, not an empty string.
            var nameEqual = string.Equals(nameA?.Trim(), nameB?.Trim(), StringComparison.CurrentCultureIgnoreCase);
            if (!nameEqual)
                return false;

            // If names are equal and both categories are empty we treat them as equal!
            return string.IsNullOrWhiteSpace(categoryA) && string.IsNullOrWhiteSpace(categoryB) ||
                    string.Equals(categoryA?.Trim(), categoryB?.Trim(), StringComparison.CurrentCultureIgnoreCase);
        }
    }
}
