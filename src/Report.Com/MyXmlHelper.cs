/*
 * Serializes an XmlDocument to a single markup string through OuterXml.
 */
using System.Xml;

namespace Report.Com
{
    public class MyXmlHelper
    {
        //XML文档转换成字符串
        public static string ConvertXmlToString(XmlDocument xmlDoc)
        {
            return xmlDoc.OuterXml;
        }
    }
}
