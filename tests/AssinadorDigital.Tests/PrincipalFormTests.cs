/*
 * NUnit tests that open the main form against the temporary web tree, pump its message loop by
 * hand and drive private handlers through Janelas, answering any modal windows they raise. SetUp
 * saves the update XML and TearDown restores it, because Abrir rewrites its version before
 * creating the form. TearDown also stops the form's two background threads before disposing it.
 * Results are read from private controls, recorded message-box texts and files on disk.
 */
using NUnit.Framework;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

namespace AssinadorDigital.Tests
{
    /// <summary>
    /// The main window with the blog and the update server behind the web stand-in.
    /// </summary>
    [TestFixture]
    public class PrincipalFormTests
    {
        private PrincipalForm form;
        private string xmlOriginal;

        [SetUp]
        public void Guardar()
        {
            xmlOriginal = File.ReadAllText(Stubs.XmlAtualizacao);
        }

        [TearDown]
        public void Fechar()
        {
            if (form != null)
            {
                // What RequisitarPararThreads does, less its Thread.Abort, which now and then makes
                // Mono 6.8 abort the whole process (mono-error.c assertion): the threads see the
                // flag they poll and end on their own.
                typeof(PrincipalForm).GetProperty("PararTodasThreads", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, true);
                foreach (string nome in new[] { "threadRelogio", "threadAtualizacao" })
                {
                    var thread = (Thread)Janelas.Campo(form, nome);
                    // A null field means that thread was never started, and it is skipped.
                    // Otherwise the join runs in 100 ms steps with messages pumped between them,
                    // so a thread still waiting on the UI thread can reach its end.
                    while (thread != null && !thread.Join(100))
                        Application.DoEvents();
                }
                form.Dispose();
            }
            File.WriteAllText(Stubs.XmlAtualizacao, xmlOriginal);
        }

        private void Abrir(string versao)
        {
            File.WriteAllText(Stubs.XmlAtualizacao, xmlOriginal.Replace("<version>1.0.0.0</version>", "<version>" + versao + "</version>"));
            form = new PrincipalForm();
            form.Show();
        }

        /// <summary>True when the update button shows within the time, made by the UI thread.</summary>
        private bool BotaoVisivelEm(int segundos)
        {
            var botao = (Button)Janelas.Campo(form, "btnAtualizarVersao");
            // Busy loop that pumps messages until the button shows or the seconds pass. Without
            // DoEvents, no queued change to the button could run on this thread.
            for (var relogio = Stopwatch.StartNew(); relogio.Elapsed.TotalSeconds < segundos && !botao.Visible; )
                Application.DoEvents();
            return botao.Visible && !botao.InvokeRequired;
        }

        private Janelas Atualizar(DialogResult resposta)
        {
            // Calls the menu handler with a null sender and null args, and gives the same answer
            // to every window it opens.
            return Janelas.Durante(() => Janelas.Chamar(form, "tsmiAjudaAtualizarAssinador_Click", null, null), janela => resposta);
        }

        /// <summary>Whether the form's window is shown on the display, whatever Visible reads.</summary>
        private bool JanelaExibida()
        {
            // XplatUI is an internal Windows Forms type reached by reflection. DoEvents runs first
            // so pending show or hide messages take effect before the handle is queried.
            MethodInfo exibida = typeof(Form).Assembly.GetType("System.Windows.Forms.XplatUI").GetMethod("IsVisible", BindingFlags.NonPublic | BindingFlags.Static);
            Application.DoEvents();
            return (bool)exibida.Invoke(null, new object[] { form.Handle });
        }

        [Test]
        public void MinimizarNaBandejaEscondeEExibirSistemaMostra()
        {
            Abrir("1.0.0.0");
            var exibirSistema = (ToolStripItem)Janelas.Campo(form, "miMaximizar");

            // Minimising to the tray must hide the form both through Visible and on the display,
            // and must enable the item that restores it. Clicking that item reverses all three.
            Janelas.Chamar(form, "tsmiArquivoMinimizarNaBandeja_Click", null, EventArgs.Empty);
            Assert.IsFalse(form.Visible);
            Assert.IsFalse(JanelaExibida());
            Assert.IsTrue(exibirSistema.Enabled);

            exibirSistema.PerformClick();
            Assert.IsTrue(form.Visible);
            Assert.IsTrue(JanelaExibida());
            Assert.IsFalse(exibirSistema.Enabled);
        }

        [Test]
        public void FecharPedeConfirmacaoERespondendoNaoFicaAberto()
        {
            Abrir("1.0.0.0");

            // Close raises the confirmation box. Answering No must cancel the close, so the form
            // is neither disposed nor hidden.
            Janelas janelas = Janelas.Durante(form.Close, janela => DialogResult.No);

            CollectionAssert.AreEqual(new[] { "Fechar assinador digital: Você tem certeza que deseja fechar o assinador digital?" }, janelas.Mensagens);
            Assert.IsFalse(form.IsDisposed);
            Assert.IsTrue(form.Visible);
        }

        [Test]
        public void SobreMostraAVersaoDoPrograma()
        {
            Abrir("1.0.0.0");

            Janelas janelas = Janelas.Durante(() => Janelas.Chamar(form, "tsmiAjudaSobre_Click", null, EventArgs.Empty));

            var sobre = janelas.Abertas.OfType<SobreForm>().Single();
            // The version string is searched for in the joined texts of the about form's top-level
            // controls.
            StringAssert.Contains("Versão " + typeof(PrincipalForm).Assembly.GetName().Version, string.Join("\n", sobre.Controls.Cast<Control>().Select(c => c.Text)));
        }

        [Test]
        public void ListaAsNoticiasDoBlog()
        {
            Abrir("1.0.0.0");

            var noticias = (ListBox)Janelas.Campo(form, "lstNoticias");
            CollectionAssert.AreEqual(new[] {
                "Nova versão do assinador digital - Postado em: 30/11/2026",
                "Como assinar uma certidão em XML DSIG - Postado em: 15/10/2026",
                "Manual da U.I. Nascimento atualizado - Postado em: 01/09/2026" }, noticias.Items.Cast<string>());
        }

        [Test]
        public void BlogForaDoArAbreSemNoticias()
        {
            string feed = Path.Combine(Stubs.Web, "blog.example/feeds/posts/default");
            string original = File.ReadAllText(feed);
            // Replaces the feed in the temporary copy with text that is not a feed. The finally
            // block restores it so later tests read the real one.
            File.WriteAllText(feed, "fora do ar");
            try
            {
                // Opening the form inside Durante would catch any modal error window. The test
                // expects none, and an empty news list.
                Janelas janelas = Janelas.Durante(() => Abrir("1.0.0.0"));

                CollectionAssert.IsEmpty(janelas.Abertas);
                Assert.AreEqual(0, ((ListBox)Janelas.Campo(form, "lstNoticias")).Items.Count);
            }
            finally
            {
                File.WriteAllText(feed, original);
            }
        }

        [Test]
        public void ServidorDeAtualizacaoSemOXmlNaoDerrubaOPrograma()
        {
            Abrir("1.0.0.0");

            // Invoke wraps any exception from the method in TargetInvocationException, so
            // DoesNotThrow fails if the check against an address other than the update XML throws.
            Assert.DoesNotThrow(() => Janelas.Chamar(form, "VerificarAtualizacao", new Uri("http://updates.example/nada.xml"), form.ApplicationID));
        }

        [Test]
        public void SemVersaoNovaOBotaoNaoAparece()
        {
            Abrir("1.0.0.0");

            // With the version unchanged, the button must stay hidden for three seconds, and a
            // manual check must report the installed version as current.
            Assert.IsFalse(BotaoVisivelEm(3));
            CollectionAssert.AreEqual(new[] { "Veltavia - Webveltavia Assinador Digital: Você já possui a versão mais recente do assinador." }, Atualizar(DialogResult.OK).Mensagens);
        }

        [Test]
        public void ComVersaoNovaOBotaoAparece()
        {
            Abrir("9.9.9.9");

            Assert.IsTrue(BotaoVisivelEm(5));
        }

        [Test]
        public void AtualizacaoRecusadaNaoBaixaNada()
        {
            Abrir("9.9.9.9");
            string programa = Assembly.GetAssembly(typeof(PrincipalForm)).Location;
            DateTime modificado = File.GetLastWriteTimeUtc(programa);

            Janelas janelas = Atualizar(DialogResult.No);

            // Answering No to the offer must leave no .new file beside the program's assembly and
            // must not change the assembly's write time.
            StringAssert.StartsWith("Veltavia - Webveltavia Assinador Digital: A versão 9.9.9.9 está disponível.", janelas.Mensagens.Single());
            Assert.IsFalse(File.Exists(programa + ".new"));
            Assert.AreEqual(modificado, File.GetLastWriteTimeUtc(programa));
        }
    }
}
