/*
 * Checks the update XML at UpdateXmlLocation for the update element whose appId is ApplicationID,
 * and offers that version when it is newer than the running assembly's. On Yes, the file at its
 * url is downloaded beside the assembly as .new. The running file then becomes .old, the new file
 * takes its name and is started, and this process exits. Context owns every message box, and any
 * exception ends in one error message instead of propagating.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Windows.Forms;
using System.Xml;

namespace AssinadorDigitalUpdate
{
    /// <summary>
    /// Updates the program from its update XML: the update element whose appId is the program's
    /// ApplicationID names the newest version, the file's url and a description.
    /// </summary>
    public class AssinadorDigitalUpdater
    {
        private IAssinadorDigitalUpdatable applicationInfo;

        public AssinadorDigitalUpdater(IAssinadorDigitalUpdatable applicationInfo)
        {
            this.applicationInfo = applicationInfo;
        }

        public void DoUpdate()
        {
            try
            {
                XmlDocument xml = new XmlDocument();
                xml.XmlResolver = null;
                xml.Load(applicationInfo.UpdateXmlLocation.AbsoluteUri);
                XmlNode node = xml.DocumentElement.SelectSingleNode("//update[@appId='" + applicationInfo.ApplicationID + "']");

                if (node == null || Version.Parse(node["version"].InnerText) <= applicationInfo.ApplicationAssembly.GetName().Version)
                {
                    MessageBox.Show(applicationInfo.Context, "Você já possui a versão mais recente do assinador.", applicationInfo.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                string mensagem = string.Format("A versão {0} está disponível.\n\n{1}\n\nDeseja atualizar agora?", node["version"].InnerText, node["description"].InnerText);
                if (MessageBox.Show(applicationInfo.Context, mensagem, applicationInfo.ApplicationName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                    return;

                string arquivoAtual = applicationInfo.ApplicationAssembly.Location;
                string arquivoNovo = arquivoAtual + ".new";
                string arquivoAntigo = arquivoAtual + ".old";

                using (WebClient webClient = new WebClient())
                    webClient.DownloadFile(node["url"].InnerText, arquivoNovo);

                // The running file is moved aside, never overwritten in place.
                if (File.Exists(arquivoAntigo))
                    File.Delete(arquivoAntigo);
                // File.Move fails when its target exists, hence the delete above. Renaming the
                // running file frees its name for the download.
                File.Move(arquivoAtual, arquivoAntigo);
                File.Move(arquivoNovo, arquivoAtual);

                Process.Start(arquivoAtual);
                Environment.Exit(0);
            }
            catch (Exception ex)
            {
                MessageBox.Show(applicationInfo.Context, string.Format("Não foi possível atualizar o assinador.\n{0}", ex.Message), applicationInfo.ApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
