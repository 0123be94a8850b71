/*
 * Unrelated static helpers for a Windows Forms app. They cover a connectivity check, enum lookup
 * by DescriptionAttribute, hex and HTML text formatting, file sizes, e-mail sending,
 * DataAnnotations validation, cross-thread visibility changes, and byte-order-mark handling for
 * text files. Most methods stand alone. GetEnumByDescription builds on EnumToList and
 * GetDescription, and SetControlValue re-enters itself through Invoke.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace AssinadorDigital.Util
{
    internal static class Utilidade
    {
        private delegate void controlValueDelegate(bool value, Control controle);
        [DllImport("wininet.dll", EntryPoint = "InternetGetConnectedState")]
        private static extern bool InternetGetConnectedState(out int Description, int ReservedValue);
        public static bool IsConnected()
        {
            int i;
            // Only the returned flag is used; the connection description written to i is
            // discarded.
            return InternetGetConnectedState(out i, 0);
        }

        public static IList<T> EnumToList<T>()
        {
            if (!typeof(T).IsEnum)
                throw new Exception("Objeto passado não é do tipo Enum");
            IList<T> enumValueList = new List<T> { };
            Type enumType = typeof(T);
            if (enumType != null)
            {
                Array enumValArray = Enum.GetValues(enumType);


                // Values come in the order Enum.GetValues returns them, so the list holds every
                // member once.
                foreach (T val in enumValArray)
                {
                    enumValueList.Add(val);
                }
            }
            return enumValueList;
        }

        public static string GetDescription(this Enum item)
        {
            Type type = item.GetType();
            FieldInfo fi = type.GetField(item.ToString());
            var attrs = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);
            // Only the first DescriptionAttribute counts, and a member without one yields an empty
            // string.
            return attrs.Length > 0 ? attrs[0].Description : string.Empty;
        }

        public static T GetEnumByDescription<T>(string description, T defaultValue = default(T))
        {
            if (!typeof(T).IsEnum)
                throw new Exception("Objeto passado não é do tipo Enum");
            IList<T> EnumValue = EnumToList<T>();
            foreach (T val in EnumValue)
            {
                // The first member whose description matches exactly, case included, wins.
                if (((Enum)Enum.Parse(typeof(T), val.ToString())).GetDescription() == description)
                    return val;
            }
            // No match with a default whose numeric value is zero, including an omitted default,
            // throws. A non-zero default is returned instead.
            if (Convert.ToInt32(defaultValue) == Convert.ToInt32(default(T)))
                throw new Exception("A descrição é inválida");
            return defaultValue;
        }

        public static string GetDateTimeNow()
        {
            var d = DateTime.Now;
            var ci = new CultureInfo("pt-BR");
            // The custom pattern puts the month before the day, in 24-hour time; the culture only
            // supplies the separators.
            return d.ToString("MM/dd/yyyy HH:mm:ss", ci);
        }

        public static string ConvertFileUriToFilePath(string fileUri)
        {
            Uri fileNameUri = new Uri(fileUri);
            return fileNameUri.LocalPath;
        }

        public static byte[] PackH(string hex)
        {
            // An odd length is padded on the right, so "ABC" becomes "ABC0" and yields 0xAB, 0xC0.
            if (hex.Length % 2 == 1)
                hex += '0';

            byte[] bytes = new byte[hex.Length / 2];
            for (int i = 0; i < hex.Length; i += 2)
            {
                // Each pair is parsed as base 16, so a non-hex character makes Convert.ToByte
                // throw.
                bytes[i / 2] = Convert.ToByte(hex.Substring(i, 2), 16);
            }
            return bytes;
        }

        public static string ParseText(String text, Boolean habilitado)
        {
            // habilitado permite codigo html
            StringBuilder strBText = new StringBuilder(text);
            // Each space gains a following &nbsp; so runs of spaces survive HTML collapsing: "a
            // b" becomes "a &nbsp; &nbsp;b".
            strBText.Replace(" ", " &nbsp;");
            // When habilitado is false, angle brackets and double quotes are escaped so markup in
            // text shows literally.
            if (!habilitado)
            {
                strBText.Replace("<", "&lt;");
                strBText.Replace(">", "&gt;");
                strBText.Replace("\"", "&quot;");
            }

            StringReader strReader = new StringReader(strBText.ToString());
            StringWriter strWriter = new StringWriter();
            // Every line, the last included, gains a trailing <br>; empty text yields an empty
            // string.
            while (strReader.Peek() > -1)
            {
                String strLine = strReader.ReadLine();
                strWriter.Write(strLine + "<br>");
            }
            return strWriter.GetStringBuilder().ToString();
        }

        public static String FormatarTamanhoArquivo(double tamanho)
        {
            string[] tipo = { "B", "KB", "MB", "GB", "TB" };
            var tam = tamanho;
            int i = 0;
            // Divides by 1024 until below 1024 or at TB. For example, 5000000 goes to 4882.8 KB,
            // then 4.77 MB.
            while (tam >= 1024 && i + 1 < tipo.Length)
            {
                i++;
                tam /= 1024;
            }
            // At most two decimals, with the separator of the current culture.
            return string.Format("{0:0.##} {1}", tam, tipo[i]);
        }

        public static void EnviarEmail(string assunto, string mensagem, String para = "")
        {
            try
            {
                var email = new MailMessage();
                email.From = new MailAddress("atendimento@mail.example");
                // An empty para sends to two fixed default recipients; otherwise only to para.
                if (para.Equals(""))
                {
                    email.To.Add("suporte@mail.example");
                    email.To.Add("desenvolvimento@mail.example");
                }
                else
                    email.To.Add(para);
                email.Priority = MailPriority.Normal;
                email.IsBodyHtml = true;
                email.Subject = assunto;
                email.Body = mensagem;
                email.SubjectEncoding = Encoding.GetEncoding("ISO-8859-1");
                email.BodyEncoding = Encoding.GetEncoding("ISO-8859-1");
                // Host and port come from the SmtpHost and SmtpPorta app settings. A missing or
                // non-numeric port makes int.Parse throw before sending.
                var smtp = new SmtpClient { Host = ConfigurationManager.AppSettings["SmtpHost"], EnableSsl = true, Port = int.Parse(ConfigurationManager.AppSettings["SmtpPorta"]) };
                smtp.Credentials = new NetworkCredential("atendimento@mail.example", "SMTP_PASSWORD_PLACEHOLDER");
                // The message and the client are both disposed once Send returns or throws.
                using (email)
                using (smtp)
                    smtp.Send(email);
            }
            catch (SmtpException e)
            {
                // Only the message of the original SMTP failure is carried into the new exception.
                throw new SmtpException(e.Message);
            }
        }

        public static IEnumerable<ValidationResult> GetValidationErros(object objeto)
        {
            List<ValidationResult> results = new List<ValidationResult>();
            var contextoValidacao = new ValidationContext(objeto, serviceProvider: null, items: null);
            // Every annotated property is checked, not only required ones. The returned list is
            // empty when the object is valid.
            Validator.TryValidateObject(objeto, contextoValidacao, results, validateAllProperties: true);
            return results;
        }

        public static void SetControlValue(bool value, Control controle)
        {
            // Invoke blocks until the UI thread has set Visible. A control with no handle yet, such
            // as a hidden one, is asked through the nearest parent that has one: Mono, unlike
            // Windows, answers InvokeRequired false for it.
            Control dono = controle;
            while (!dono.IsHandleCreated && dono.Parent != null)
                dono = dono.Parent;
            if (dono.InvokeRequired)
                dono.Invoke(new controlValueDelegate(SetControlValue), new object[] { value, controle });
            else
                controle.Visible = value;
        }

        /// <summary>
        /// bom needs at least three bytes, and four when a UTF-32 test is reached; no match
        /// falls back to ASCII.
        /// </summary>
        public static Encoding GetEncoding(byte[] bom)
        {
            // Checks List at "http://msdn.microsoft.com/en-us/library/ms754760.aspx" 
            // Also "http://unicode.org/faq/utf_bom.html#bom1"
            //
            //  EF BB BF	UTF-8
            //  FF FE UTF-16,       little endian
            //  FE FF UTF-16,       big endian
            //  FF FE 00 00 UTF-32, little endian
            //  00 00 FE FF UTF-32, big endian
            //  2B 2F 76 UTF-7
            //
            if (bom[0] == 0x2b && bom[1] == 0x2f && bom[2] == 0x76)
            {
                // The UTF-7 and UTF-8 tests need only three bytes.
                return Encoding.UTF7;
            }
            else if (bom[0] == 0xef && bom[1] == 0xbb && bom[2] == 0xbf)
            {
                return Encoding.UTF8;
            }
            else if (bom[0] == 0xff && bom[1] == 0xfe && bom[2] == 0 && bom[3] == 0)
            {
                // Must precede the UTF-16LE test, because both begin with FF FE and the shorter
                // test would claim UTF-32LE input.
                return Encoding.UTF32; //UTF-32LE
            }
            else if (bom[0] == 0xff && bom[1] == 0xfe)
            {
                return Encoding.Unicode; //UTF-16LE
            }
            else if (bom[0] == 0xfe && bom[1] == 0xff)
            {
                return Encoding.BigEndianUnicode; //UTF-16BE
            }
            else if (bom[0] == 0 && bom[1] == 0 && bom[2] == 0xfe && bom[3] == 0xff)
            {
                // Built explicitly, since no static property gives big-endian UTF-32; both flags
                // set big-endian order and a byte order mark.
                return new UTF32Encoding(true, true); //UTF-32BE
            }

            return Encoding.ASCII;
        }

        public static string limparBOM(string XML)
        {
            int iPos = XML.IndexOf('<');
            // Drops anything before the first '<', such as a decoded BOM character or leading
            // whitespace. Text starting with '<' or lacking one is returned unchanged.
            if (iPos > 0)
                XML = XML.Substring(iPos, XML.Length - iPos);
            return XML;
        }

        public static string readFileAsUtf8(string filePath)
        {
            // Read the file as one conglomerated string.
            Encoding encoding = Encoding.Default;
            string fileContent = string.Empty;
            // UTF-8 is only the fallback; by default the reader switches to whatever encoding a
            // byte order mark names.
            using (StreamReader fileStreamReader = new StreamReader(filePath, Encoding.UTF8))
            {
                fileContent = fileStreamReader.ReadToEnd();
                // CurrentEncoding reflects a detected BOM only after reading, so it is taken after
                // ReadToEnd; without a BOM it stays UTF-8.
                encoding = fileStreamReader.CurrentEncoding;
                fileStreamReader.Close();
            }
            // Content read as UTF-8 is returned directly. Any other detected encoding is
            // re-encoded to its bytes, converted to UTF-8 and decoded again.
            if (encoding == Encoding.UTF8)
                return fileContent;
            byte[] currentEncodedBytes = encoding.GetBytes(fileContent);
            byte[] utf8EncodedBytes = Encoding.Convert(encoding, Encoding.UTF8, currentEncodedBytes);
            return Encoding.UTF8.GetString(utf8EncodedBytes);
        }
    }
}
