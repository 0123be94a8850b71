/*
 * Turns the shared AssinaturaForm window into its add-signature variant by relabelling the
 * inherited toolbar button, group box and action button, then overrides the action click. On
 * click, the path in sbArquivoSelecionado goes to AssinaturaCMS.SignFile, and the returned bytes
 * are passed back through VerifySign. Only when that check returns true is a save dialog offered,
 * proposing the original name plus ".p7s". A confirmed save writes the bytes through
 * Arquivo.salvaArquivo and opens Explorer with the new file selected. Exceptions raised inside the
 * handler end in a message box.
 */
using System;
using System.Windows.Forms;
using AssinadorDigital.Domain;
using System.IO;
using AssinadorDigital.IO;
using AssinadorDigital.Util;
using AssinadorDigital.Properties;
using AssinadorDigital;

namespace AssinadorDigital
{
    /// <summary>
    /// Adds no controls of its own: the constructor only changes texts, icons, sizes and positions
    /// of inherited ones, and the click handler replaces the base behaviour.
    /// </summary>
    internal class AssinaturaDocumentoAdicionarForm : AssinaturaForm
    {
        /// <summary>
        /// Replaced on each confirmed save and read only inside that same click.
        /// </summary>
        private Arquivo arquivo;
        private ArquivoPropriedade arquivoPropriedade;

        public AssinaturaDocumentoAdicionarForm()
        {
            tsbAssinarOuDesassinar.Image = Resources.adicionarAssinatura;
            tsbAssinarOuDesassinar.Size = new System.Drawing.Size(193, 22);
            tsbAssinarOuDesassinar.Text = "Assinar Digitalmente o Documento";

            grpArquivos.Text = "2 - Selecione o documento";

            btnAssinarOuDesassinar.Image = Resources.adicionarAssinatura;
            btnAssinarOuDesassinar.Location = new System.Drawing.Point(201, 49);
            btnAssinarOuDesassinar.Text = "Assinar Digitalmente";
            btnAssinarOuDesassinar.Size = new System.Drawing.Size(233, 23);

            this.Text = "Adicionar Assinatura";
        }

        protected override void btnAssinarOuDesassinar_Click(object sender, EventArgs e)
        {
            try
            {
                //--------- ASSINATURAS CMS
                AssinaturaCMS assinatura = new AssinaturaCMS();
                
                // The signed content stays in memory, and nothing is written to disk until the
                // user confirms the save dialog below.
                byte[] conteudoAssinado = assinatura.SignFile(sbArquivoSelecionado.ToString());

                // The freshly produced bytes are checked before any save is offered. A result for
                // which VerifySign returns false is never written, and the user sees the error
                // message in the else branch instead.
                if (assinatura.VerifySign(conteudoAssinado))
                {
                    sfdArquivo.Title = "Salvar Documento Assinado";
                    sfdArquivo.Filter = "Arquivo P7S |*.p7s";
                    sfdArquivo.DefaultExt = ".p7s";
                    sfdArquivo.InitialDirectory = Path.GetDirectoryName(sbArquivoSelecionado.ToString());
                    // Example: choosing C:\docs\contrato.pdf proposes contrato.pdf.p7s in C:\docs,
                    // the same suffix the remove form later strips by dropping the last four
                    // characters.
                    sfdArquivo.FileName = Path.GetFileName(sbArquivoSelecionado.ToString()) + ".p7s";
                    sfdArquivo.RestoreDirectory = true;

                    if (sfdArquivo.ShowDialog() == DialogResult.OK)
                    {
                        arquivo = new Arquivo();
                        // The chosen path is split back into name and folder because
                        // ArquivoPropriedade takes them as separate arguments.
                        arquivoPropriedade = new ArquivoPropriedade(Path.GetFileName(sfdArquivo.FileName), Path.GetDirectoryName(sfdArquivo.FileName));
                        arquivo.salvaArquivo(conteudoAssinado, arquivoPropriedade);

                        MessageBox.Show("Documento assinado e salvo com sucesso!", "Assinatura do Documento", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        // The "/select," switch makes Explorer open the folder with the saved file
                        // highlighted.
                        System.Diagnostics.Process.Start("explorer.exe", "/select," + sfdArquivo.FileName);
                    }
                    else
                        MessageBox.Show("Atenção: você cancelou a assinatura do documento.", "Assinatura do Documento Cancelada", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
                else
                    MessageBox.Show("Atenção: ocorreu erro durante a assinatura do documento.", "Assinatura do Documento Cancelada", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (ArgumentException) when (sbArquivoSelecionado.Length == 0)
            {
                // No file chosen; any other ArgumentException shows its own message below.
                MessageBox.Show("Selecione o arquivo a ser assinado!", "Assinatura do Documento", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch (Exception ex)
            {
                // Any other exception lands here with its own text, including an ArgumentException
                // raised while a file is selected.
                MessageBox.Show(string.Format("Assinatura digital cancelada.\n{0}", ex.Message), "Assinatura do Documento Cancelada", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }
    }
}
