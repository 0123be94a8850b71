/*
 * Parses a certificate subject string into named fields. The signer classes then set Email, CPF,
 * X509 and DataAssinatura on the result. The constructor splits the subject on commas, and splits
 * each part at its first '=' into a key and a value. OU entries are numbered in order of
 * appearance. Fields absent from the subject become empty strings. For example, "CN=Teste, OU=A,
 * OU=B, O=X, C=BR" yields CommonName "Teste", OrganizationalUnit1 "A", OrganizationalUnit2 "B",
 * OrganizationName "X" and CountryName "BR".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;

namespace AssinadorDigital.Domain
{
    public class Certificado
    {
        private String _CommonName;
        private String _OrganizationalUnit1;
        private String _OrganizationalUnit2;
        private String _OrganizationalUnit3;
        private String _OrganizationalUnit4;
        private String _OrganizationName;
        private String _CountryName;
        private String _Email;
        private String _CPF;
        private X509Certificate2 _X509;
        private String _DataAssinatura;

        /// <summary>
        /// The subject fields have private setters, so only the constructor fills them; the four
        /// fields below are settable by callers.
        /// </summary>
        public String CommonName
        {
            get { return _CommonName; }
            private set { _CommonName = value; }
        }

        public String OrganizationalUnit1
        {
            get { return _OrganizationalUnit1; }
            private set { _OrganizationalUnit1 = value; }
        }

        public String OrganizationalUnit2
        {
            get { return _OrganizationalUnit2; }
            private set { _OrganizationalUnit2 = value; }
        }

        public String OrganizationalUnit3
        {
            get { return _OrganizationalUnit3; }
            private set { _OrganizationalUnit3 = value; }
        }

        public String OrganizationalUnit4
        {
            get { return _OrganizationalUnit4; }
            private set { _OrganizationalUnit4 = value; }
        }

        public String OrganizationName
        {
            get { return _OrganizationName; }
            private set { _OrganizationName = value; }
        }

        public String CountryName
        {
            get { return _CountryName; }
            private set { _CountryName = value; }
        }

        public String Email
        {
            get { return _Email; }
            set { _Email = value; }
        }

        public String CPF
        {
            get { return _CPF; }
            set { _CPF = value; }
        }

        public X509Certificate2 X509
        {
            get { return _X509; }
            set { _X509 = value; }
        }

        public String DataAssinatura
        {
            get { return _DataAssinatura; }
            set { _DataAssinatura = value; }
        }

        public Certificado(String subject)
        {
            Dictionary<String, String> dict = new Dictionary<string, string>();
            var splittedCertSubject = subject.Split(',');
            // Counter used to number OU entries in the order they appear: the first becomes OU1,
            // the second OU2, and so on.
            int i = 1;
            var key = "";
            foreach (var subj in splittedCertSubject)
            {
                if (subj.Split('=')[0].Trim().Equals("OU"))
                {
                    key = subj.Split('=')[0].Trim() + i.ToString();
                    i++;
                }
                else
                {
                    key = subj.Split('=')[0].Trim();
                }

                // Rejoining everything after the first '=' keeps values that themselves contain
                // '='. Add throws ArgumentException when a non-OU key repeats, for example two CN
                // parts.
                dict.Add(key, String.Join("=", subj.Split('=').Skip(1).ToArray()).Trim());
            }

            CommonName = dict.ContainsKey("CN") ? dict["CN"] : "";
            OrganizationalUnit1 = dict.ContainsKey("OU1") ? dict["OU1"] : "";
            OrganizationalUnit2 = dict.ContainsKey("OU2") ? dict["OU2"] : "";
            OrganizationalUnit3 = dict.ContainsKey("OU3") ? dict["OU3"] : "";
            // Only four OU entries are exposed; a fifth is stored as OU5 in the dictionary but
            // never read.
            OrganizationalUnit4 = dict.ContainsKey("OU4") ? dict["OU4"] : "";
            OrganizationName = dict.ContainsKey("O") ? dict["O"] : "";
            CountryName = dict.ContainsKey("C") ? dict["C"] : "";
        }
    }
}
