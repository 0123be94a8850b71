using AssinadorDigital.Exceptions;
using AssinadorDigital.Util;
using NUnit.Framework;
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;
using System.Windows.Forms;

namespace AssinadorDigital.Tests
{
    [TestFixture]
    public class UtilidadeTests
    {
        [Test]
        public void CadaTipoDeArquivoTemSeuIcone()
        {
            var form = new AssinaturaDocumentoAdicionarForm();
            var icones = new[] { ".XML", ".TXT", ".PNG", ".JPG", ".PDF", ".ZIP", ".P7S", ".DSIG", ".DOC", "" }
                .Select(extensao => (int)Janelas.Chamar(form, "getIconeExtensao", extensao));

            // Unknown and empty extensions share index 13 with .TXT and .DOC, while .PNG and .JPG
            // share 15.
            CollectionAssert.AreEqual(new[] { 14, 13, 15, 15, 16, 17, 18, 19, 13, 13 }, icones);
        }

        [Test]
        public void ErroFicaNoLogComAHora()
        {
            string log = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "erro.log");
            // Deleting the log first makes its first line this test's entry. File.Delete does not
            // throw when the file is missing.
            File.Delete(log);

            new BaseException("Falha ao ler o XML de atualização");

            // Splitting into at most three parts gives the date, the time and the rest, keeping
            // any spaces inside the message.
            string[] linha = File.ReadAllLines(log)[0].Split(new[] { ' ' }, 3);
            DateTime hora = DateTime.ParseExact(linha[0] + " " + linha[1], "MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
            Assert.Less(Math.Abs((DateTime.Now - hora).TotalMinutes), 1);
            Assert.AreEqual("Falha ao ler o XML de atualização", linha[2]);
        }

        [Test]
        public void ConectadoQuandoHaUmaInterfaceDeRedeAtiva()
        {
            bool ativa = NetworkInterface.GetAllNetworkInterfaces()
                .Any(i => i.OperationalStatus != OperationalStatus.Down && i.NetworkInterfaceType != NetworkInterfaceType.Loopback);

            Assert.AreEqual(ativa, Utilidade.IsConnected());
        }

        private static Janelas Enviar(string nome, string email, string telefone)
        {
            var form = new ReportarBugForm();
            ((TextBox)Janelas.Campo(form, "txtNome")).Text = nome;
            ((TextBox)Janelas.Campo(form, "txtCartorio")).Text = "Cartorio Central";
            ((TextBox)Janelas.Campo(form, "txtEmail")).Text = email;
            ((TextBox)Janelas.Campo(form, "txtTelefone")).Text = telefone;
            ((TextBox)Janelas.Campo(form, "txtDescricao")).Text = "O botão <b>não</b> responde";
            form.Show();
            // The form is appended after Durante returns, so Abertas.Last() is the report form and
            // tests can check whether sending disposed it.
            Janelas janelas = Janelas.Durante(() => ((Button)Janelas.Campo(form, "btnEnviar")).PerformClick());
            janelas.Abertas.Add(form);
            return janelas;
        }

        private static string[] Mensagens()
        {
            // The mail folder may not exist before the first message arrives, which counts as zero
            // messages.
            return Directory.Exists(Stubs.Correio) ? Directory.GetFiles(Stubs.Correio) : new string[0];
        }

        [Test]
        public void BugReportadoChegaAoSuporteEmHtml()
        {
            int antes = Mensagens().Length;

            Janelas janelas = Enviar("Maria da Silva", "maria@mail.example", "");

            CollectionAssert.AreEqual(new[] { "Reportar Bug: Bug reportado com sucesso! Obrigado." }, janelas.Mensagens);
            Assert.IsTrue(janelas.Abertas.Last().IsDisposed);
            string mensagem = File.ReadAllText(Mensagens().OrderBy(File.GetLastWriteTime).Last());
            Assert.AreEqual(antes + 1, Mensagens().Length);
            StringAssert.Contains("To: suporte@mail.example, desenvolvimento@mail.example", mensagem);
            // Removing soft line breaks undoes the quoted-printable wrapping. The body must then
            // show the tags escaped and ã as =E3, its Latin-1 byte.
            StringAssert.Contains("&lt;b&gt;n=E3o&lt;/b&gt;", mensagem.Replace("=\r\n", "").Replace("=\n", ""));
        }

        [Test]
        public void BugComCamposInvalidosNaoEEnviado()
        {
            int antes = Mensagens().Length;

            // An empty name, an address with no domain and a three-character phone must all be
            // reported together in one box, and no mail may be written.
            Janelas janelas = Enviar("", "maria", "123");

            StringAssert.Contains("O nome completo é obrigatório.\n", janelas.Mensagens.Single());
            StringAssert.Contains("E-mail inválido.", janelas.Mensagens.Single());
            StringAssert.Contains("O telefone deve ter entre 13 à 14 caracteres.", janelas.Mensagens.Single());
            Assert.AreEqual(antes, Mensagens().Length);
        }

        [Test]
        public void BugSemServidorDeCorreioMostraOErroEFicaAberto()
        {
            Stubs.PararCorreio();
            try
            {
                Janelas janelas = Enviar("Maria da Silva", "maria@mail.example", "(11) 3333-4444");

                StringAssert.StartsWith("Reportar Bug: Não foi possível enviar o relatório.", janelas.Mensagens.Single());
                Assert.IsFalse(janelas.Abertas.Last().IsDisposed);
                // Closed here because the failed send leaves the form open.
                janelas.Abertas.Last().Close();
            }
            finally
            {
                Stubs.IniciarCorreio();
            }
        }
    }
}
