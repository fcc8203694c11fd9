/*
 * Holds a template's serialized XML with its name, serial and global flag as plain data.
 */
namespace Lorvitor.ComponentModel
{
    public class RecordingTemplateEntry
    {
        public RecordingTemplateEntry()
        {
            
        }
        public string XML { get; set; }
        public string Name { get; set; }
        public string Serial { get; set; }
        public bool IsGlobal { get; set; }
    }
}
