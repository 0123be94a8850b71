/*
 * Checks an XML file against a schema supplied as text by reading the whole file once. The first
 * schema violation or malformed markup stops the read with an exception. The message is kept in
 * Erro, and callers get a generic XmlException.
 */
using System.IO;
using System.Xml;
using System.Xml.Schema;

namespace AssinadorDigital.Domain
{
    class ValidacaoXML
    {
        public string Erro { get; private set; }
        
        public void ValidarXml(string xmlArquivo, string xsdResource)
        {
            XmlReaderSettings validationSettings = new XmlReaderSettings();
            validationSettings.ValidationType = ValidationType.Schema;
            XmlSchemaSet schema = new XmlSchemaSet();
            validationSettings.Schemas = schema;
            // xsdResource holds schema markup, not a path. Passing null as the namespace keeps the
            // schema's own targetNamespace.
            using (var stringReader = new StringReader(xsdResource))
            {
                using (var schemaTextReader = new XmlTextReader(stringReader))
                {
                    schema.Add(null, schemaTextReader);
                }
            }
            validationSettings.ValidationEventHandler += new System.Xml.Schema.ValidationEventHandler(ValidationEventHandler);
            XmlReader xmlReader = XmlReader.Create(xmlArquivo, validationSettings);
            // Cleared before reading, so a run that raises nothing leaves Erro null.
            this.Erro = null;
            try
            {
                while (xmlReader.Read()) { };
            }
            catch (XmlException e)
            {
                this.Erro = e.Message;
                // The caller gets a fixed message, and the detail stays in Erro.
                throw new XmlException("Ocorreu um erro critico durante a validação XML.");
            }
            finally
            {
                xmlReader.Close();
            }
        }
        
        private void ValidationEventHandler(object sender, ValidationEventArgs args)
        {
            this.Erro = "Erros da validação : " + args.Message;
            // Throwing inside Read ends validation at the first violation and reaches the catch
            // above, which replaces Erro with this message.
            throw new System.Xml.XmlException(args.Message);
        }
    }
}
