/*
 * Stores bookmark-capable sheet templates exactly like TemplateDescription, but saves them to the
 * "common_templates" table instead of the base class's table.
 */
using Lorvitor.ComponentModel;

namespace Lorvitor.ApplicationModel
{
    public class CommonTemplateDescription : TemplateDescription, IBookmarkTemplateDescription
    {
        public CommonTemplateDescription()
        {
        }

        public CommonTemplateDescription(ISheetTemplate template) : base(template)
        {
        }

        protected override string TableName { get { return "common_templates"; } }
    }
}
