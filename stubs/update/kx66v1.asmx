<%@ WebService Language="C#" Class="KX66V1" %>
// Stand-in for the remote update service KX66V1 that Bask/Service/Update.aspx calls through the
// SOAP client src/FWS/KX66V1.cs (namespace http://tempuri.org/). It offers the files listed in
// files.xml beside it; uid and key are not checked, pwd must be the hex MD5 of today's day of the year.
using System;
using System.Web.Services;
using System.Xml;

[WebService(Namespace = "http://tempuri.org/")]
[WebServiceBinding(Name = "KX66V1Soap", ConformsTo = WsiProfiles.BasicProfile1_1)]
public class KX66V1 : WebService
{
    /// <summary>The first file with an id greater than id, as &lt;files&gt;&lt;file&gt;...&lt;/file&gt;&lt;/files&gt;; "" when none.</summary>
    [WebMethod]
    public string GetUpdXml(string uid, string key, string pwd, string id)
    {
        foreach (XmlElement file in Newer(pwd, id))
            return "<files>" + file.OuterXml + "</files>";
        return "";
    }

    /// <summary>How many files have an id greater than id.</summary>
    [WebMethod]
    public string GetUpdNums(string uid, string key, string pwd, string id)
    {
        return Newer(pwd, id).Count.ToString();
    }

    private System.Collections.Generic.List<XmlElement> Newer(string pwd, string id)
    {
        var newer = new System.Collections.Generic.List<XmlElement>();
        string today = BitConverter.ToString(System.Security.Cryptography.MD5.Create()
            .ComputeHash(System.Text.Encoding.UTF8.GetBytes(DateTime.Now.DayOfYear.ToString()))).Replace("-", "");
        long last;
        if (!today.Equals(pwd, StringComparison.OrdinalIgnoreCase) || !long.TryParse(id, out last))
            return newer;
        XmlDocument doc = new XmlDocument();
        doc.Load(Server.MapPath("files.xml"));
        foreach (XmlElement file in doc.SelectNodes("/files/file"))
            if (long.Parse(file["id"].InnerText) > last) newer.Add(file);
        return newer;
    }
}
