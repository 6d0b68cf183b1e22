// Stand-in for the host integrator's common library (nfsecomum): only the members the plug-in
// calls. The real library ships with the host program and is not part of this repository.
using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;
using System.Xml.Schema;

namespace nfsecomum
{
    /// <summary>
    /// What the host calls on a city plug-in.
    /// </summary>
    public interface IPluginSolucao
    {
        void Versao(ref string versao);
        void RetornaURLs(ref string producao, ref string homologacao);
        void BeltaroEnviarLoteRps(nfsetipos.BeltaroEnviarLoteRpsEnvio envio, string url, X509Certificate2 certificado, ref string resposta);
        void BeltaroEnviarLoteRpsSincrono(nfsetipos.BeltaroEnviarLoteRpsEnvio envio, string url, X509Certificate2 certificado, int tentativas, int intervalo, ref string resposta);
        void BeltaroConsultarLoteRps(nfsetipos.BeltaroConsultarLoteRpsEnvio envio, string url, X509Certificate2 certificado, ref string resposta);
        void BeltaroConsultarNfseRps(nfsetipos.BeltaroConsultarNfseRpsEnvio envio, string url, X509Certificate2 certificado, ref string resposta);
        void BeltaroConsultarNfse(nfsetipos.BeltaroConsultarNfseEnvio envio, string url, X509Certificate2 certificado, ref string resposta);
        void BeltaroCancelarNfse(nfsetipos.BeltaroCancelarNfseEnvio envio, string url, X509Certificate2 certificado, ref string resposta);
    }

    public static class Log
    {
        public static void WriteLine(string texto)
        {
            Console.Error.WriteLine(texto);
        }
    }

    public static class AssinadorXml
    {
        /// <summary>
        /// Enveloped XML-DSig (C14N, the certificate's RSA key, certificate in KeyInfo). For each element named tag
        /// (with a tagFilha child when one is named), signs that child, or the element itself, by
        /// a reference to its atributoId value, and puts the Signature right after it.
        /// </summary>
        public static void AssinaXML(X509Certificate2 certificado, string tag, string atributoId, string tagFilha, ref XmlDocument doc)
        {
            foreach (XmlElement elemento in doc.GetElementsByTagName(tag, "*").OfType<XmlElement>().ToList())
            {
                XmlElement assinado = tagFilha == null ? elemento : elemento[tagFilha, elemento.NamespaceURI];
                if (assinado == null)
                    continue;

                SignedXml signedXml = new SignedXml(doc);
                signedXml.SigningKey = certificado.GetRSAPrivateKey();

                Reference reference = new Reference("#" + assinado.GetAttribute(atributoId));
                reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());
                reference.AddTransform(new XmlDsigC14NTransform());
                signedXml.AddReference(reference);

                KeyInfo keyInfo = new KeyInfo();
                keyInfo.AddClause(new KeyInfoX509Data(certificado));
                signedXml.KeyInfo = keyInfo;

                signedXml.ComputeSignature();
                assinado.ParentNode.InsertAfter(doc.ImportNode(signedXml.GetXml(), true), assinado);
            }
        }
    }

    public static class ValidadorXml
    {
        /// <summary>
        /// Validates the document against the schema file for that namespace; throws on an error.
        /// </summary>
        public static void ValidaXML(string ns, string arquivoXsd, XmlDocument doc)
        {
            doc.Schemas.Add(ns, arquivoXsd);
            doc.Validate((sender, e) =>
            {
                if (e.Severity == XmlSeverityType.Error)
                    throw new XmlSchemaValidationException(e.Message, e.Exception);
            });
        }
    }
}
