/*
 * Runs the program's main window: a menu whose items each open a modal signing dialog or a help
 * page, a status bar clock, a news list filled from a blog feed, and a tray icon whose menu
 * reaches the same dialogs. Two worker threads run beside the UI thread. One posts the time every
 * second. The other is started only if a connection exists at construction; it checks an update
 * XML every 10 s and passes true to the update button when a newer version is listed. Both loop on
 * a shared stop flag, which a confirmed close sets before aborting them. The form also describes
 * the application to the updater through its IAssinadorDigitalUpdatable members.
 */
using AssinadorDigital.Exceptions;
using AssinadorDigital.Util;
using AssinadorDigitalUpdate;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.ServiceModel.Syndication;
using System.Threading;
using System.Windows.Forms;
using System.Xml;

namespace AssinadorDigital
{
    public partial class PrincipalForm : Form, IAssinadorDigitalUpdatable
    {
        #region Atributos do formulario

        /// <summary>
        /// Built with this form as its IAssinadorDigitalUpdatable source; the update menu item and
        /// btnAtualizarVersao both end in its DoUpdate.
        /// </summary>
        private AssinadorDigitalUpdater updater;
        private Thread threadRelogio;
        /// <summary>
        /// Stays null when no connection was found at construction, which is why
        /// RequisitarPararThreads checks it before aborting.
        /// </summary>
        private Thread threadAtualizacao;

        #endregion

        #region Atributos

        private NotifyIcon notifyIcon;
        private ContextMenuStrip contextMenuStrip;
        /// <summary>
        /// The tray menu's show item: enabled only while the window is hidden to the tray, and
        /// disabled again when it is shown.
        /// </summary>
        private ToolStripItem miMaximizar;
        /// <summary>
        /// Read by both worker loops once per pass and set only by RequisitarPararThreads.
        /// </summary>
        private bool _pararTodasThreads;
        #endregion

        public PrincipalForm()
        {
            InitializeComponent();
            // The update thread shows btnAtualizarVersao through this form's handle: it is made
            // here, on the UI thread, before that thread starts.
            CreateHandle();
            tsslVersaoValor.Text = Application.ProductVersion;

            updater = new AssinadorDigitalUpdater(this);

            //Relogio
            threadRelogio = new Thread(Relogio_Tick);
            // Relogio_Tick also posts through BeginInvoke, so it too needs the handle created
            // above; Start() with no argument passes null as the sender.
            threadRelogio.Start();

            CriarSystemTray();
            
            // The connection is checked once here, so if it is absent no update thread runs for
            // the whole session, even if the network returns later.
            if (Utilidade.IsConnected())
            {
                //Atualizacao
                threadAtualizacao = new Thread(Atualizacao_Tick);
                threadAtualizacao.Start();
            }

            // Runs after CriarSystemTray, so the tray tooltip shows the title without the version
            // suffix.
            Text = string.Format("{0} - {1}", Text, Application.ProductVersion);
        }

        private void Atualizacao_Tick(object sender)
        {
            // The flag is only checked between passes, so a thread can still be inside its sleep
            // when the flag is set; the Abort in RequisitarPararThreads ends that wait.
            while (PararTodasThreads != true)
            {
                // Checked again on each pass, so an offline period only skips the download instead
                // of raising an error.
                if (Utilidade.IsConnected())
                {
                    VerificarAtualizacao(UpdateXmlLocation, ApplicationID);
                }
                Thread.Sleep(10 * 1000);
            }
        }

        private void VerificarAtualizacao(Uri location, string appID)
        {
            Version newVersion = null;
            XmlDocument xml;
            XmlNode node;

            // Stays true only when the XML has an update element for this appId.
            bool versionCompare = true;

            try
            {
                xml = new XmlDocument();
                // With no resolver, external resources referenced by the downloaded XML are not
                // fetched.
                xml.XmlResolver = null;
                xml.Load(location.AbsoluteUri);
                // Searches the whole document for an update element whose appId attribute equals
                // appID, the ApplicationID value.
                node = xml.DocumentElement.SelectSingleNode("//update[@appId='" + appID + "']");

                // A missing element skips the comparison. An element without a version child makes
                // node["version"] null, and that exception lands in the catch below, as does a
                // malformed version string.
                if (node == null)
                    versionCompare = false;
                else
                    newVersion = Version.Parse(node["version"].InnerText);

                if (versionCompare && newVersion > ApplicationAssembly.GetName().Version)
                    Utilidade.SetControlValue(true, btnAtualizarVersao);
            }
            catch (Exception ex)
            {
                // Logged to erro.log and not thrown: on the update thread an exception would end
                // the program. The next check comes 10 s later.
                new BaseException(ex.Message);
            }
        }

        private bool PararTodasThreads
        {
            get { return _pararTodasThreads; }
            set { _pararTodasThreads = value; }
        }

        /// <summary>
        /// Sets the flag first so a loop that wakes up exits on its own, then aborts both threads;
        /// threads made with new Thread are foreground by default and would otherwise keep the
        /// process alive after the form closes.
        /// </summary>
        private void RequisitarPararThreads()
        {
            PararTodasThreads = true;
            threadRelogio.Abort();
            if (threadAtualizacao != null)
                threadAtualizacao.Abort();
        }

        private void Relogio_Tick(object sender)
        {
            while (PararTodasThreads != true)
            {
                // Set by the UI thread: set from this one, Mono's painting now and then throws.
                BeginInvoke(new Action(() => tsslDataHora.Text = DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss")));
                Thread.Sleep(1 * 1000);
            }
        }

        /// <summary>
        /// Every close path goes through Close and arrives here for confirmation, including the
        /// Sair menu item and the tray's exit item.
        /// </summary>
        private void PrincipalForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            DialogResult result = MessageBox.Show("Você tem certeza que deseja fechar o assinador digital?", "Fechar assinador digital", MessageBoxButtons.YesNo);

            // Cancelling leaves the threads and the tray icon running, so the program carries on
            // unchanged.
            if (result == DialogResult.No)
                e.Cancel = true;
            else
            {
                // Disposed before the threads stop, so the icon leaves the tray as the program
                // ends.
                notifyIcon.Dispose();
                RequisitarPararThreads();
            }
        }

        /// <summary>
        /// Builds the tray menu: an Assinatura submenu whose three entries each hold one "XML DSIG"
        /// item wired to the same Certidao handlers as the main menu, then show, about and exit
        /// items.
        /// </summary>
        private void CriarSystemTray()
        {
            ToolStripMenuItem tsmiAssinatura;
            ToolStripMenuItem tsmiOperacao;
            ToolStripMenuItem itmSubCertidao;
            
            contextMenuStrip = new ContextMenuStrip();

            tsmiAssinatura = new ToolStripMenuItem();
            tsmiAssinatura.Text = "Assinatura";

            tsmiOperacao = new ToolStripMenuItem();
            tsmiOperacao.Text = "Verificar Assinatura";
            tsmiOperacao.Image = Properties.Resources.verificarAssinatura;
            itmSubCertidao = new ToolStripMenuItem();
            itmSubCertidao.Text = "XML DSIG";
            itmSubCertidao.Click += tsmiAssinaturaCertidaoVerificar_Click;
            tsmiOperacao.DropDownItems.Add(itmSubCertidao);
            tsmiAssinatura.DropDownItems.Add(tsmiOperacao);

            // The locals are reused for each group; each Add has already stored the previous
            // objects in the menu, so reassigning them loses nothing.
            tsmiOperacao = new ToolStripMenuItem();
            tsmiOperacao.Text = "Remover Assinatura";
            tsmiOperacao.Image = Properties.Resources.removerAssinatura;
            itmSubCertidao = new ToolStripMenuItem();
            itmSubCertidao.Text = "XML DSIG";
            itmSubCertidao.Click += tsmiAssinaturaCertidaoRemover_Click;
            tsmiOperacao.DropDownItems.Add(itmSubCertidao);
            tsmiAssinatura.DropDownItems.Add(tsmiOperacao);

            tsmiOperacao = new ToolStripMenuItem();
            tsmiOperacao.Text = "Adicionar Assinatura";
            tsmiOperacao.Image = Properties.Resources.adicionarAssinatura;
            itmSubCertidao = new ToolStripMenuItem();
            itmSubCertidao.Text = "XML DSIG";
            itmSubCertidao.Click += tsmiAssinaturaCertidaoAssinar_Click;
            tsmiOperacao.DropDownItems.Add(itmSubCertidao);
            tsmiAssinatura.DropDownItems.Add(tsmiOperacao);

            contextMenuStrip.Items.Add(tsmiAssinatura);

            // Kept in a field so the minimise and show handlers can toggle it; it starts disabled
            // because the window begins visible.
            miMaximizar = contextMenuStrip.Items.Add("Exibir Sistema");
            miMaximizar.Image = Properties.Resources.maximize_16;
            miMaximizar.Enabled = false;
            miMaximizar.Click += tsmiArquivoMaximizarDaBandeja_Click;

            ToolStripItem miSobre = contextMenuStrip.Items.Add("Sobre");
            miSobre.Image = Properties.Resources.sobre;
            miSobre.Click += tsmiAjudaSobre_Click;

            ToolStripItem miSair = contextMenuStrip.Items.Add("Sair");
            miSair.Image = Properties.Resources.sair;
            miSair.Click += tsmiArquivoSair_Click;

            notifyIcon = new NotifyIcon();
            notifyIcon.Text = this.Text;
            // Requests a 40x40 image from the form's icon; the Icon constructor picks the nearest
            // size the icon contains.
            notifyIcon.Icon = new Icon(this.Icon, 40, 40);
            notifyIcon.ContextMenuStrip = contextMenuStrip;
            // The icon appears as soon as the form is constructed, before the window itself is
            // shown.
            notifyIcon.Visible = true;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        private void tsmiArquivoMinimizarNaBandeja_Click(object sender, EventArgs e)
        {
            miMaximizar.Enabled = true;
            // Before hiding: under Mono, changing ShowInTaskbar on a hidden form recreates its
            // window and shows it again.
            ShowInTaskbar = false;
            Visible = false;
        }

        private void tsmiArquivoMaximizarDaBandeja_Click(object sender, EventArgs e)
        {
            // Mirrors the minimise handler: the window is made visible first, so ShowInTaskbar
            // never changes while the form is hidden.
            miMaximizar.Enabled = false;
            Visible = true;
            ShowInTaskbar = true;
        }

        private void tsmiArquivoSair_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, so exiting still asks for confirmation and can be
            // cancelled.
            Close();
        }

        private void tsmiAssinaturaCertidaoVerificar_Click(object sender, EventArgs e)
        {
            // Each dialog is built fresh on every click and shown modally, so this handler returns
            // only after the dialog closes.
            new AssinaturaCertidaoVerificarForm().ShowDialog();
        }

        private void tsmiAssinaturaDocumentoVerificar_Click(object sender, EventArgs e)
        {
            new AssinaturaDocumentoVerificarForm().ShowDialog();
        }

        private void tsmiAssinaturaCertidaoAssinar_Click(object sender, EventArgs e)
        {
            new AssinaturaCertidaoAdicionarForm().ShowDialog();
        }

        private void tsmiAssinaturaDocumentoAssinar_Click(object sender, EventArgs e)
        {
            new AssinaturaDocumentoAdicionarForm().ShowDialog();
        }

        private void tsmiAssinaturaCertidaoRemover_Click(object sender, EventArgs e)
        {
            new AssinaturaCertidaoRemoverForm().ShowDialog();
        }

        private void tsmiAssinaturaDocumentoRemover_Click(object sender, EventArgs e)
        {
            new AssinaturaDocumentoRemoverForm().ShowDialog();
        }

        private void tsmiAjudaAjuda_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://blog.example/");
        }

        /// <summary>
        /// The default parameters let code call this without arguments; the designer also wires
        /// btnAtualizarVersao's Click to this handler.
        /// </summary>
        private void tsmiAjudaAtualizarAssinador_Click(object sender = null, EventArgs e = null)
        {
            updater.DoUpdate();
        }

        private void tsmiAjudaSobre_Click(object sender, EventArgs e)
        {
            new SobreForm().ShowDialog();
        }

        private void tsmiAjudaReportarBug_Click(object sender, EventArgs e)
        {
            new ReportarBugForm().ShowDialog();
        }

        private void tsmiManuaisCRC_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://blog.example/search/label/CRC");
        }

        private void tsmiManuaisUINascimento_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://blog.example/search/label/U.I.%20Nascimento");
        }

        private void tsmiManuaisUIObito_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://blog.example/search/label/U.I.%20%C3%93bito");
        }

        private void tsmiManuaisUINatimorto_Click(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("http://blog.example/search/label/U.I.%20Natimorto");
        }

        #region IAssinadorDigitalUpdatable Members

        public string ApplicationName { get { return @"Veltavia - Webveltavia Assinador Digital"; } }
        /// <summary>
        /// Also selects the update element in VerificarAtualizacao.
        /// </summary>
        public string ApplicationID { get { return @"AssinadorDigital"; } }
        /// <summary>
        /// The version of this assembly is the one VerificarAtualizacao compares against the listed
        /// version.
        /// </summary>
        public Assembly ApplicationAssembly { get { return System.Reflection.Assembly.GetExecutingAssembly(); } }
        public Icon ApplicationIcon { get { return Icon; } }

        public Uri UpdateXmlLocation
        {
            get { return new Uri(@"http://updates.example/wr/files/outros/updateassinador/AssinadorUpdate.xml"); }
        }

        public Form Context { get { return this; } }

        #endregion

        /// <summary>
        /// When offline, the news list stays empty and the bug report and update menu items are
        /// hidden. When online, any failure while loading the feed is swallowed.
        /// </summary>
        private void PrincipalForm_Load(object sender, EventArgs e)
        {
            if (Utilidade.IsConnected())
            {
                try
                {
                    carregarRSS();
                }
                catch (Exception)
                {
                    // The blog unreachable or its feed unreadable: the window opens with no news.
                }
            }
            else {
                tsmiAjudaReportarBug.Visible = false;
                tsmiAjudaAtualizarAssinador.Visible = false;
            }

         }

         /// <summary>
         /// Downloads the feed synchronously on the UI thread during Load, so a slow server delays
         /// the window's first display; exceptions go to the caller's catch.
         /// </summary>
         private void carregarRSS()
         {
           List<string> ListLabelItens = new List<string>();

             string RSSAddress = "http://blog.example/feeds/posts/default?alt=rss";
             XmlReader reader = XmlReader.Create(RSSAddress);
             SyndicationFeed feed;
             try
             {
                 // The finally closes the reader even when parsing throws, and the exception still
                 // reaches PrincipalForm_Load.
                 feed = SyndicationFeed.Load(reader);
             }
             finally
             {
                 reader.Close();
             }

             foreach (SyndicationItem item in feed.Items)
             {
                 // Each line joins the title, a fixed separator and only the date part of the
                 // item's last update time, formatted as dd/MM/yyyy.
                 ListLabelItens.Add(item.Title.Text + " - Postado em: " + item.LastUpdatedTime.Date.ToString("dd/MM/yyyy"));
             }

             // Bound in one step after the loop, so a failure anywhere above leaves the list
             // untouched.
             lstNoticias.DataSource = ListLabelItens;
         }
    }
}
