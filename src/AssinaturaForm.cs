/*
 * Shows a folder browser in which the user picks a file, and leaves the signing action to
 * subclasses. Drive roots are listed on Load, and each folder's subfolders are read only when it
 * is first expanded, using a "..." placeholder child. Selecting a folder fills the file list, and
 * selecting a file writes its full path into sbArquivoSelecionado and the read-only text box.
 * Subclasses implement the click handler that both the toolbar button and the form button call,
 * and they read the chosen path from that builder.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Text.RegularExpressions;
using AssinadorDigital.Util;
using AssinadorDigital.Util.Constantes;

namespace AssinadorDigital
{
    public abstract partial class AssinaturaForm : Form
    {

        /// <summary>
        /// Holds the full path of the selected file, or is empty when no file is selected; the
        /// handler for a selection change rebuilds it each time.
        /// </summary>
        protected StringBuilder sbArquivoSelecionado = new StringBuilder();

        public AssinaturaForm()
        {
            InitializeComponent();
        }

        private void AssinaturaForm_Load(object sender, EventArgs e)
        {

            var drivers = Environment.GetLogicalDrives();

            foreach (var driver in drivers)
            {
                var driverInfo = new DriveInfo(driver);
                var imageIndex = 0;

                switch (driverInfo.DriveType)
                {
                    case DriveType.CDRom:
                        imageIndex = 3;
                        break;
                    case DriveType.Network:
                        imageIndex = 6;
                        break;
                    case DriveType.NoRootDirectory:
                        imageIndex = 8;
                        break;
                    case DriveType.Unknown:
                        imageIndex = 8;
                        break;
                    default:
                        imageIndex = 2;
                        break;
                }

                // The node shows only the drive letter, while Tag keeps the whole root path (for
                // example "C:\"). Later steps build paths from that Tag.
                var nodeFile = new TreeNode(driver.Substring(0, 1), imageIndex, imageIndex);

                nodeFile.Tag = driver;

                // The placeholder child makes the expand arrow appear; drives that are not ready
                // get no placeholder, so they cannot be expanded.
                if (driverInfo.IsReady == true)
                    nodeFile.Nodes.Add("...");


                this.treDiretorio.Nodes.Add(nodeFile);

            }

        }

        private void treDiretorio_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {

            // A placeholder has the text "..." and a null Tag, whereas real folder nodes always
            // carry their path in Tag, so each node is filled only once.
            if (e.Node.Nodes.Count > 0)
                if (e.Node.Nodes[0].Text == "..." && e.Node.Nodes[0].Tag == null)
                {
                    e.Node.Nodes.Clear();
                    string[] dirs = Directory.GetDirectories(e.Node.Tag.ToString());
                    foreach (string dir in dirs)
                    {
                        DirectoryInfo di = new DirectoryInfo(dir);
                        TreeNode node = new TreeNode(di.Name, 0, 1);

                        try
                        {
                            node.Tag = dir;
                            // Reading the grandchildren can throw for a locked folder; in that
                            // case the node gets the lock icon (index 12) and no placeholder.
                            if (di.GetDirectories().Count() > 0)
                                node.Nodes.Add(null, "...", 0, 0);
                        }
                        catch (UnauthorizedAccessException)
                        {
                            node.ImageIndex = 12;
                            node.SelectedImageIndex = 12;
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message, "DirectoryLister",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        finally
                        {
                            // Runs in finally, so locked or failing folders still appear in the
                            // tree.
                            e.Node.Nodes.Add(node);
                        }

                    }
                }
        }

        private void treDiretorio_AfterSelect(object sender, TreeViewEventArgs e)
        {

            this.lvwArquivos.Items.Clear();
            DirectoryInfo nodeDirInfo = new DirectoryInfo(e.Node.Tag.ToString());
            FileInfo[] arquivos;
            try
            {
                arquivos = nodeDirInfo.GetFiles("*.*");
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                // A drive that is not ready, a folder with the lock icon or one removed since.
                MessageBox.Show(ex.Message, "DirectoryLister", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            foreach (FileInfo arquivo in arquivos)
            {
                string extension = "";
                if (arquivo.Extension.Length > 0)
                    extension = arquivo.Extension.Substring(1, arquivo.Extension.Length - 1).ToUpper();

                var arquivoListItem = new ListViewItem(new[] { arquivo.Name, extension, arquivo.Directory.ToString() }, getIconeExtensao(arquivo.Extension.ToUpper()));
                lvwArquivos.Items.Add(arquivoListItem);

            }

        }


        private int getIconeExtensao(String arquivoExtension)
        {
            var iconeExtensao = 0;

            // The extension arrives upper-cased with its dot (for example ".PNG"). The result of
            // the enum lookup is used as an index into ilsAllIconsFileExplorer.
            if (Regex.IsMatch(arquivoExtension, "^.png|.gif|.jpg|.jpeg?$", RegexOptions.IgnoreCase))
            {
                iconeExtensao = Convert.ToInt32(Utilidade.GetEnumByDescription<IconeExtensao>("Imagem"));
            }
            else if (Regex.IsMatch(arquivoExtension, "^.rar|.zip?$", RegexOptions.IgnoreCase))
            {
                iconeExtensao = Convert.ToInt32(Utilidade.GetEnumByDescription<IconeExtensao>("Compactado"));
            }
            else
            {
                // Any other extension is looked up by its own description, with
                // IconeExtensao.Arquivo given as the default.
                iconeExtensao = Convert.ToInt32(Utilidade.GetEnumByDescription<IconeExtensao>(arquivoExtension, IconeExtensao.Arquivo));
            }

            return iconeExtensao;

        }

        private void lvwArquivos_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            sbArquivoSelecionado.Clear();
            // Deselecting, by ctrl-click or a click on empty space, leaves no file chosen.
            if (!e.IsSelected)
            {
                this.txtArquivoSelecionado.Text = "";
                return;
            }

            // Root Tags already end with a separator, but folder Tags do not. So "C:\Docs" plus
            // "a.txt" gives "C:\Docs\a.txt", and the root "C:\" gives "C:\a.txt".
            if (this.treDiretorio.SelectedNode.Parent != null)
                sbArquivoSelecionado.Append(this.treDiretorio.SelectedNode.Tag).Append("\\").Append(e.Item.Text);
            else
                sbArquivoSelecionado.Append(this.treDiretorio.SelectedNode.Tag).Append(e.Item.Text);

            this.txtArquivoSelecionado.Text = sbArquivoSelecionado.ToString();
        }

        /// <summary>
        /// Both the toolbar button and the form button are wired to this handler; subclasses read
        /// sbArquivoSelecionado, which may be empty.
        /// </summary>
        protected abstract void btnAssinarOuDesassinar_Click(object sender, EventArgs e);

    }

}
