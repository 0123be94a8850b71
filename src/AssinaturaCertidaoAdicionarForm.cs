/*
 * Signs a chosen certificate XML file and saves the result as a .dsig file. Before signing, the
 * file can optionally be checked against one of three bundled schemas. The signed bytes are
 * verified before the user is asked where to save. The form reuses the shared AssinaturaForm and
 * adds a checkbox and a fact-type drop-down to its selected-file group. It overrides the button
 * click handler, which reads the path from sbArquivoSelecionado at every step. Every failure ends
 * in a message box instead of leaving the handler.
 */
using AssinadorDigital.Domain;
using AssinadorDigital.IO;
using AssinadorDigital.Properties;
using AssinadorDigital.Util;
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace AssinadorDigital
{
    internal class AssinaturaCertidaoAdicionarForm : AssinaturaForm
    {
        /// <summary>
        /// Chooses which schema the checkbox validates against; its index selects from the schema
        /// array in the click handler.
        /// </summary>
        private ComboBox cboXmlTipoFato;
        private CheckBox chkXsdTipoFato;
        /// <summary>
        /// Set again on each successful save from the path the dialog returned, and used only
        /// inside the handler.
        /// </summary>
        ArquivoPropriedade arquivoPropriedade;
        
        /// <summary>
        /// Builds the two extra controls in code. Both sit at y 51: the checkbox spans x 6 to 206
        /// and the combo starts at 210, so they lie side by side.
        /// </summary>
        public AssinaturaCertidaoAdicionarForm()
        {
            chkXsdTipoFato = new CheckBox();
            chkXsdTipoFato.Location = new System.Drawing.Point(6, 51);
            chkXsdTipoFato.Size = new System.Drawing.Size(200, 22);
            chkXsdTipoFato.Text = "Validar no XSD do tipo de fato:";

            cboXmlTipoFato = new ComboBox();
            // DropDownList blocks typed values, so after the index is set to 0 it stays between 0
            // and 2, as the schema lookup needs.
            cboXmlTipoFato.DropDownStyle = ComboBoxStyle.DropDownList;
            // Item order must match the schema array order: index 1, "Óbito", picks
            // Resources.xsdObito.
            cboXmlTipoFato.Items.AddRange(new object[] { "Nascimento", "Óbito", "Natimorto" });
            cboXmlTipoFato.SelectedIndex = 0;
            cboXmlTipoFato.Location = new System.Drawing.Point(210, 51);
            cboXmlTipoFato.Size = new System.Drawing.Size(223, 21);

            grpArquivoSelecionado.Controls.Add(chkXsdTipoFato);
            grpArquivoSelecionado.Controls.Add(cboXmlTipoFato);
        }
        
        protected override void btnAssinarOuDesassinar_Click(object sender, EventArgs e)
        {
            // Created outside the try so the XmlException handler can still read val.Erro.
            ValidacaoXML val = new ValidacaoXML();

            try
            {
                // Checked, the file must fit the schema of the chosen fact type before it is signed.
                if (chkXsdTipoFato.Checked)
                    val.ValidarXml(sbArquivoSelecionado.ToString(), new[] { Resources.xsdNascimento, Resources.xsdObito, Resources.xsdNatimorto }[cboXmlTipoFato.SelectedIndex]);

                AssinaturaXML assinaturaDigital = new AssinaturaXML();
                // SignFile is given the path and returns the signed bytes, which are used here
                // only to verify the signature.
                byte[] byteAssinado = assinaturaDigital.SignFile(sbArquivoSelecionado.ToString());

                // Nothing is offered for saving unless the freshly signed bytes verify; a failed
                // check shows the error message and writes nothing.
                if(assinaturaDigital.VerifySign(byteAssinado)) 
                {
                    sfdArquivo.Title = "Salvar Certidão Assinada";
                    sfdArquivo.Filter = "Arquivo DSIG |*.dsig";
                    sfdArquivo.DefaultExt = ".dsig";
                    sfdArquivo.InitialDirectory = Path.GetDirectoryName(sbArquivoSelecionado.ToString());
                    // The suggestion keeps the full source name and appends ".dsig", so
                    // "certidao.xml" becomes "certidao.xml.dsig".
                    sfdArquivo.FileName = Path.GetFileName(sbArquivoSelecionado.ToString()) + ".dsig";
                    sfdArquivo.RestoreDirectory = true;

                    if (sfdArquivo.ShowDialog() == DialogResult.OK)
                    {
                        arquivoPropriedade = new ArquivoPropriedade(Path.GetFileName(sfdArquivo.FileName), Path.GetDirectoryName(sfdArquivo.FileName));
                
                        // Writes DocumentoAssinado held by the same AssinaturaXML instance after
                        // SignFile, not byteAssinado.
                        assinaturaDigital.DocumentoAssinado.Save(arquivoPropriedade.getCaminhoArquivo());

                        MessageBox.Show("Certidão assinada e salva com sucesso!", "Assinatura da Certidão", 
                                        MessageBoxButtons.OK, MessageBoxIcon.Information);

                        // The "/select," switch makes Explorer open the folder with the new file
                        // highlighted.
                        Process.Start("explorer.exe", "/select," + sfdArquivo.FileName);
                    }
                    else
                        MessageBox.Show("Atenção: você cancelou a assinatura da certidão.", "Assinatura da Certidão Cancelada", 
                                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                    MessageBox.Show("Atenção: ocorreu erro durante a assinatura da certidão.", "Assinatura da Certidão Cancelada", 
                                    MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (XmlException ex)
            {
                // Shows the exception text followed by whatever detail the validator collected in
                // val.Erro.
                MessageBox.Show(ex.Message + "\n" + val.Erro);
            }
            catch (ArgumentException) when (sbArquivoSelecionado.Length == 0)
            {
                // No file chosen; any other ArgumentException shows its own message below.
                MessageBox.Show("Selecione o arquivo a ser assinado!", "Assinatura da Certidão", 
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                // Catches any remaining failure, such as signing or save errors, and reports it as
                // a cancelled signature.
                MessageBox.Show(string.Format("Assinatura digital cancelada.\n{0}", ex.Message), 
                                "Assinatura da Certidão Cancelada", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
