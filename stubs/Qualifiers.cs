// Stand-in for the CommonSelectorsModel component's qualifier set, which is not on these
// machines; GetQualifiers hands the entries back as a string array, as a SAFEARRAY of BSTR arrives.
namespace Stubs
{
    using System.Collections.Generic;
    using CommonSelectorsModel;

    public sealed class Qualifiers : IQualifiers2
    {
        private readonly List<string> m_Qualifiers = new List<string>();

        public string Id { get; set; }

        public string Name { get; set; }

        public string ImplementationObject { get; set; }

        public void AddQualifier(string ext)
        {
            m_Qualifiers.Add(ext);
        }

        public object GetQualifiers()
        {
            return m_Qualifiers.ToArray();
        }

        public void ClearQualifiers()
        {
            m_Qualifiers.Clear();
        }
    }
}
