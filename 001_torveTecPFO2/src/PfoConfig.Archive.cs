using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace torveTec.PFO2
{
    /// <summary>
    /// The cfg file is a zip archive holding the config XML as its "pfo.config" entry.
    /// </summary>
    public partial class PfoConfig
    {
        /// <summary>
        /// The named entry's stream, or null when the archive lacks it.
        /// </summary>
        private Stream GetXmlFileByName(ZipFile archive, string name)
        {
            ZipEntry entry = archive.GetEntry(name);
            return entry == null ? null : archive.GetInputStream(entry);
        }

        /// <summary>
        /// Replaces the cfg file with an archive holding the document.
        /// </summary>
        private void StreamToAppData(System.Xml.XmlDocument doc)
        {
            using (ZipOutputStream zip = new ZipOutputStream(File.Create(cfgFileName)))
            {
                zip.PutNextEntry(new ZipEntry(ConfigEntryName));
                doc.Save(zip);
                zip.Finish();
            }
        }
    }
}
