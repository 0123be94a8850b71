/*
 * Turns AssinaturaForm into its remove-signature variant and overrides its action click. The
 * selected file is read in full and handed to AssinaturaCMS.VerifySign. Only if that returns true
 * is the path given to RemoveSignFile, whose bytes are offered for saving under the file's name
 * minus its last four characters. A confirmed save goes through Arquivo.salvaArquivo, after which
 * Explorer opens with the file selected. A false check, a cancelled dialog and any exception each
 * end in a message box.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using AssinadorDigital.Domain;
using System.IO;
using AssinadorDigital.IO;
using AssinadorDigital.Util;
using AssinadorDigital.Properties;
using AssinadorDigital;

namespace AssinadorDigital
{
    internal class AssinaturaDocumentoRemoverForm : AssinaturaForm
    {
        private Arquivo arquivo;
        private ArquivoPropriedade arquivoPropriedade;

        public AssinaturaDocumentoRemoverForm()
        {
            tsbAssinarOuDesassinar.Image = Resources.removerAssinatura;
            tsbAssinarOuDesassinar.Size = new System.Drawing.Size(193, 22);
            tsbAssinarOuDesassinar.Text = "Remover Assinatura";

            grpArquivos.Text = "2 - Selecione o documento";

            btnAssinarOuDesassinar.Image = Resources.removerAssinatura;
            btnAssinarOuDesassinar.Location = new System.Drawing.Point(201, 49);
            btnAssinarOuDesassinar.Text = "Remover Assinatura";
            btnAssinarOuDesassinar.Size = new System.Drawing.Size(233, 23);

            this.Text = "Remover Assinatura";
        }

        protected override void btnAssinarOuDesassinar_Click(object sender, EventArgs e)
        {
            try
            {
                // The file's bytes are checked as they are: the CMS data is binary.
                byte[] conteudo = File.ReadAllBytes(sbArquivoSelecionado.ToString());
                
                //--------- ASSINATURAS CMS
                AssinaturaCMS assinatura = new AssinaturaCMS();

                // The check runs on the input file before any removal, so a file for which
                // VerifySign returns false is refused here without calling RemoveSignFile.
                if (assinatura.VerifySign(conteudo))
                {
                    // RemoveSignFile takes the path rather than the bytes already read, so the
                    // file is opened a second time after the check.
                    byte[] conteudoSemAssinatura = assinatura.RemoveSignFile(sbArquivoSelecionado.ToString());

                    sfdArquivo.Title = "Salvar Documento Sem Assinatura";
                    sfdArquivo.InitialDirectory = Path.GetDirectoryName(sbArquivoSelecionado.ToString());
                    // Drops the last four characters to undo the .p7s suffix, e.g.
                    // "contrato.pdf.p7s" becomes "contrato.pdf". A name shorter than four
                    // characters throws ArgumentOutOfRangeException, reported with its own
                    // message.
                    sfdArquivo.FileName = Path.GetFileName(sbArquivoSelecionado.ToString()).Substring(0, Path.GetFileName(sbArquivoSelecionado.ToString()).Count() - 4);
                    // Filter and DefaultExt are not set here, so the dialog keeps whatever values
                    // sfdArquivo already holds. RestoreDirectory puts the process's current
                    // directory back after the dialog closes.
                    sfdArquivo.RestoreDirectory = true;

                    if (sfdArquivo.ShowDialog() == DialogResult.OK)
                    {
                        arquivo = new Arquivo();
                        arquivoPropriedade = new ArquivoPropriedade(Path.GetFileName(sfdArquivo.FileName), Path.GetDirectoryName(sfdArquivo.FileName));
                        arquivo.salvaArquivo(conteudoSemAssinatura, arquivoPropriedade);

                        MessageBox.Show("Assinatura do documento removida e salvo com sucesso!", "Remoção da Assinatura do Documento", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        System.Diagnostics.Process.Start("explorer.exe", "/select," + sfdArquivo.FileName);
                    }
                    else
                        MessageBox.Show("Atenção: você cancelou a remoção da assinatura do documento.", "Remoção da Assinatura", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                    MessageBox.Show("Atenção: o arquivo possui assinatura inválida.", "Remoção da Assinatura", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (ArgumentException) when (sbArquivoSelecionado.Length == 0)
            {
                // Reached when nothing is selected: File.ReadAllBytes throws ArgumentException for
                // an empty path, so no CMS call has run yet.
                MessageBox.Show("Selecione o arquivo que deseja remover a assinatura!", "Remover Assinatura", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception ex)
            {
                // Covers every other exception, including the short-name case above and failures
                // in RemoveSignFile or in the save.
                MessageBox.Show(string.Format("Remoção da assinatura digital cancelada.\n{0}", ex.Message), "Remoção da Assinatura", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
    }
}
