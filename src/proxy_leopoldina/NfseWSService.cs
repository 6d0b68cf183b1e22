/*
 * Wraps each of five ABRASF operations in a SOAP envelope, posts it to Url and hands back the
 * reply's outputXML text; the public methods differ only in the operation name they pass to
 * Invoca. That name becomes the request element, e.g. ConsultarLoteRpsRequest, and the tail of the
 * SOAPAction header. Url and ClientCertificates are read on every call, so they must be set first
 * and may be changed between calls. A reply goes through two checks in turn: a SOAP Fault becomes
 * an exception, and only after that is outputXML looked for.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;
using System.Security.Cryptography.X509Certificates;

namespace proxy_leopoldina
{
    /// <summary>
    /// Cliente SOAP 1.1 do serviço ABRASF 2.01 do município. Cada operação envia o cabeçalho e
    /// os dados como texto e devolve o texto de outputXML da resposta.
    /// </summary>
    public class NfseWSService
    {
        private const string NAMESPACE_WS = "http://nfse.abrasf.org.br";
        private const string NAMESPACE_SOAP = "http://schemas.xmlsoap.org/soap/envelope/";

        /// <summary>
        /// Passed as is to WebRequest.Create, so a null Url throws there before anything is sent.
        /// </summary>
        public string Url;

        /// <summary>
        /// Attached to every request; when left empty, no client certificate is offered.
        /// </summary>
        public X509CertificateCollection ClientCertificates = new X509CertificateCollection();

        public string RecepcionarLoteRpsSincrono(string nfseCabecMsg, string nfseDadosMsg)
        {
            return Invoca("RecepcionarLoteRpsSincrono", nfseCabecMsg, nfseDadosMsg);
        }

        public string ConsultarLoteRps(string nfseCabecMsg, string nfseDadosMsg)
        {
            return Invoca("ConsultarLoteRps", nfseCabecMsg, nfseDadosMsg);
        }

        public string ConsultarNfsePorRps(string nfseCabecMsg, string nfseDadosMsg)
        {
            return Invoca("ConsultarNfsePorRps", nfseCabecMsg, nfseDadosMsg);
        }

        public string ConsultarNfsePorFaixa(string nfseCabecMsg, string nfseDadosMsg)
        {
            return Invoca("ConsultarNfsePorFaixa", nfseCabecMsg, nfseDadosMsg);
        }

        public string CancelarNfse(string nfseCabecMsg, string nfseDadosMsg)
        {
            return Invoca("CancelarNfse", nfseCabecMsg, nfseDadosMsg);
        }

        /// <summary>
        /// Monta o envelope, faz o POST e lê outputXML. Uma SOAP Fault vira exceção com o
        /// faultstring; um erro HTTP sem Fault segue como WebException.
        /// </summary>
        private string Invoca(string operacao, string nfseCabecMsg, string nfseDadosMsg)
        {
            XmlDocument envelope = new XmlDocument();
            XmlElement body = envelope.CreateElement("soap", "Body", NAMESPACE_SOAP);
            envelope.AppendChild(envelope.CreateElement("soap", "Envelope", NAMESPACE_SOAP)).AppendChild(body);
            XmlElement request = (XmlElement)body.AppendChild(envelope.CreateElement(operacao + "Request", NAMESPACE_WS));
            // InnerText escapes the message, so it travels as text and not as child elements:
            // "<a/>" goes out as "&lt;a/&gt;".
            request.AppendChild(envelope.CreateElement("nfseCabecMsg", NAMESPACE_WS)).InnerText = nfseCabecMsg;
            request.AppendChild(envelope.CreateElement("nfseDadosMsg", NAMESPACE_WS)).InnerText = nfseDadosMsg;

            HttpWebRequest http = (HttpWebRequest)WebRequest.Create(Url);
            http.Method = "POST";
            http.ContentType = "text/xml; charset=utf-8";
            http.Headers.Add("SOAPAction", NAMESPACE_WS + "/" + operacao);
            http.ClientCertificates = ClientCertificates;
            byte[] bytes = Encoding.UTF8.GetBytes(envelope.OuterXml);
            using (Stream requestStream = http.GetRequestStream())
                requestStream.Write(bytes, 0, bytes.Length);

            string texto;
            try
            {
                using (WebResponse response = http.GetResponse())
                using (StreamReader sr = new StreamReader(response.GetResponseStream()))
                    texto = sr.ReadToEnd();
            }
            catch (WebException e) when (e.Response != null)
            {
                using (StreamReader sr = new StreamReader(e.Response.GetResponseStream()))
                    texto = sr.ReadToEnd();
                // This is a plain substring test: a body without the word Fault rethrows the
                // original WebException, while a body with it is parsed below.
                if (!texto.Contains("Fault"))
                    throw;
            }

            XmlDocument resposta = new XmlDocument();
            resposta.LoadXml(texto);
            XmlNodeList fault = resposta.GetElementsByTagName("Fault", NAMESPACE_SOAP);
            if (fault.Count > 0)
                throw new Exception("SOAP Fault: " + fault[0]["faultstring"]?.InnerText);

            // The wildcard namespace finds outputXML in whatever namespace the server used; only
            // the first match is returned, and InnerText unescapes it back into XML text.
            XmlNodeList output = resposta.GetElementsByTagName("outputXML", "*");
            if (output.Count == 0)
                throw new Exception("Resposta sem outputXML em " + operacao + "Response");
            return output[0].InnerText;
        }
    }
}
