/*
 * Holds a subject's numeric ID and name as plain get/set properties, with no validation.
 */
namespace BraneRix.DataEngine.Garrezo2FileFormat
{
    public class Garrezo2Subject
    {
        private long m_subjectId;

        public long SubjectId
        {
            get { return m_subjectId; }
            set { m_subjectId = value; }
        }

        private string m_name;

        public string Name
        {
            get { return m_name; }
            set { m_name = value; }
        }
    }
}
