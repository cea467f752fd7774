// Stand-in for FairyGUI (the UI library), written for this project: FairyGUI.Utils.XML, a thin wrapper over an XElement of a view file.
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Linq;

namespace FairyGUI.Utils
{
    public class XML
    {
        private readonly XElement _element;

        public XML(string text) { _element = XElement.Parse(text); }
        public XML(XElement element) { _element = element; }

        /// <summary>The element's name, which in a view is the kind of the object (button, text, ...).</summary>
        public string name => _element.Name.LocalName;

        public string GetAttribute(string attrName, string defValue = null)
        {
            return (string)_element.Attribute(attrName) ?? defValue;
        }

        public float GetAttributeFloat(string attrName, float defValue = 0)
        {
            string s = GetAttribute(attrName);
            return s == null ? defValue : float.Parse(s, CultureInfo.InvariantCulture);
        }

        public List<XML> Elements()
        {
            var list = new List<XML>();
            foreach (XElement e in _element.Elements()) list.Add(new XML(e));
            return list;
        }
    }
}
