using NUnit.Framework;
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace AssinadorDigital.Tests
{
    /// <summary>
    /// Gives the tests what the start command gives the program: the test certificate, and the
    /// stand-ins for the web servers (over a copy of stubs/web that tests may change) and for the
    /// mail server, on the port of this assembly's App.config.
    /// </summary>
    [SetUpFixture]
    public class Stubs
    {
        /// <summary>
        /// Four folder levels above the directory the test binaries run from.
        /// </summary>
        public static readonly string Raiz = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../.."));
        /// <summary>
        /// Keyed by process id so two runs at the same time use separate trees.
        /// </summary>
        public static readonly string Temporario = Path.Combine(Path.GetTempPath(), "assinador-testes-" + Process.GetCurrentProcess().Id);
        public static string Web { get { return Path.Combine(Temporario, "web"); } }
        public static string Correio { get { return Path.Combine(Temporario, "smtp", "mail"); } }
        public static string XmlAtualizacao { get { return Path.Combine(Web, "updates.example/wr/files/outros/updateassinador/AssinadorUpdate.xml"); } }

        private static Process proxy;
        private static Process smtp;

        [SetUp]
        public void Iniciar()
        {
            Executar("/bin/bash", Path.Combine(Raiz, "stubs/certificado.sh")).WaitForExit();
            Directory.CreateDirectory(Temporario);
            Executar("/bin/cp", "-r", Path.Combine(Raiz, "stubs/web"), Web).WaitForExit();

            // Binding port 0 makes the operating system pick a free port. The listener is then
            // stopped so the proxy can bind that same number.
            var livre = new TcpListener(IPAddress.Loopback, 0);
            livre.Start();
            int porta = ((IPEndPoint)livre.LocalEndpoint).Port;
            livre.Stop();
            proxy = Executar("/usr/bin/python3", Path.Combine(Raiz, "stubs/webproxy.py"), Web, porta.ToString());
            IniciarCorreio();
            Esperar(porta);
            Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + porta);
        }

        [TearDown]
        public void Parar()
        {
            proxy.Kill();
            smtp.Kill();
            Directory.Delete(Temporario, true);
        }

        public static void IniciarCorreio()
        {
            smtp = Executar("/usr/bin/python3", Path.Combine(Raiz, "stubs/smtp.py"), "8125", Path.Combine(Temporario, "smtp"), "atendimento@mail.example", "SMTP_PASSWORD_PLACEHOLDER");
            Esperar(8125);
        }

        public static void PararCorreio()
        {
            smtp.Kill();
            // Waiting for exit keeps the old process from still holding port 8125 when
            // IniciarCorreio starts the next one.
            smtp.WaitForExit();
        }

        internal static Process Executar(string programa, params string[] argumentos)
        {
            // Each argument is wrapped in double quotes and the parts are joined with spaces, so
            // paths containing spaces stay one argument. For example, ("-r", "a", "b") becomes
            // "-r" "a" "b".
            var info = new ProcessStartInfo(programa, "\"" + string.Join("\" \"", argumentos) + "\"") { UseShellExecute = false };
            return Process.Start(info);
        }

        private static void Esperar(int porta)
        {
            for (int tentativa = 0; ; tentativa++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", porta))
                        return;
                }
                catch (SocketException)
                {
                    // Gives up after 101 failed connects spaced about 100 ms apart, roughly ten
                    // seconds in all, and rethrows the last SocketException.
                    if (tentativa == 100)
                        throw;
                    Thread.Sleep(100);
                }
            }
        }
    }
}
