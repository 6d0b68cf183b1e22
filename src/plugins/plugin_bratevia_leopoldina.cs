/*
 * Translates the integrator's NFS-e requests into one municipal web service's schema and turns its
 * replies back into the integrator's ABRASF-style XML strings. Each public Beltaro method follows
 * the same path: a Converte...Envio method copies the request into the service's types,
 * XmlSerializer turns it into text, namespace and element names are patched by string replacement,
 * the XML is signed where needed, and one of two proxy classes is called with the fixed CABECALHO
 * header. The reply is either deserialized and converted, or scanned by tag name and rebuilt as
 * text by the ...RespostaOrig and Monta... helpers. MontaCompNfse and MontaRetCancelamento read
 * integrador_nfse.xml through CarregaParamNumeroNotaPrefeitura on every call to decide how note
 * numbers are reported.
 */
using System;
using System.Net;
using System.IO;
using System.Xml;
using System.Text;
using System.Xml.Serialization;
using System.Security.Cryptography.X509Certificates;
using nfse_leopoldina;
using proxy_leopoldina;
using nfsecomum;

namespace plugins
{

    /// <summary>
    /// Holds no instance state besides constants, so each operation is independent. The only shared
    /// state it touches is the process-wide ServicePointManager.Expect100Continue flag, set before
    /// every web service call.
    /// </summary>
    public class plugin_bratevia_leopoldina : IPluginSolucao  
    {
        /// <summary>
        /// Returned to the host by Versao; VERSAO below is the longer text written at the start of
        /// each operation's log entry.
        /// </summary>
        private const string VERSAONOVA = "3";
        private const string VERSAO = "v3 12/01/2021";
        /// <summary>
        /// Target namespace handed to ValidadorXml when the synchronous lot is checked against
        /// nfse_leopoldina.xsd.
        /// </summary>
        private const string NAMESPACE = "http://www.abrasf.org.br/nfse.xsd";
        /// <summary>
        /// Passed unchanged as the first argument of every proxy call, so the service always sees
        /// data version 2.01 regardless of the operation.
        /// </summary>
        private const string CABECALHO = "<cabecalho xmlns=\"http://www.abrasf.org.br/nfse.xsd\" versao=\"2.01\"><versaoDados>2.01</versaoDados></cabecalho>";
        
        /// <summary>
        /// Informa a versão do plugin_integrador.
        /// </summary>
        public void Versao(ref string versao)
        {
            // Written through the ref parameter; the caller's previous value is discarded.
            versao = VERSAONOVA;
        }

        /// <summary> 
        /// Informa URLs de produção e homologação.
        /// </summary>
        public void RetornaURLs(ref string producao, ref string homologacao)
        {
            // These are fixed values for the host to choose from; the operations themselves use
            // whatever url argument they receive, not these strings directly.
            producao = "http://nfeleopoldina.portalfacil.com.br/nfseserv/webservice/servicos";
            homologacao = "http://nfeleopoldina.portalfacil.com.br/homologacao/webservice/servicos";
        }
        
        /// <summary>
        /// Sends a lot through the service's synchronous reception call and answers with an
        /// EnviarLoteRpsResposta text built by hand. If the reply contains neither a Protocolo nor
        /// a MensagemRetorno element, resposta is left exactly as the caller passed it in.
        /// </summary>
        public void BeltaroEnviarLoteRps(nfsetipos.BeltaroEnviarLoteRpsEnvio envio, string url, System.Security.Cryptography.X509Certificates.X509Certificate2 certificado, ref string resposta)
        {
            Log.WriteLine("plugin_leopoldina BeltaroEnviarLoteRps " + VERSAO);

            // The conversion runs before serialization, so any missing field in the input lot
            // throws here, outside the try block further down.
            EnviarLoteRpsEnvio envioTp = ConverteEnviarLoteRpsEnvio(envio);

            // 512000 is only the initial capacity; the stream grows if needed and stream.Length
            // reflects the bytes actually written.
            Stream stream = new MemoryStream(512000);
            System.Xml.Serialization.XmlSerializer xmlS = new System.Xml.Serialization.XmlSerializer(typeof(nfse_leopoldina.EnviarLoteRpsEnvio));
            xmlS.Serialize(stream, envioTp);
            // The serializer leaves the position at the end, so it must be rewound before the
            // bytes are copied out.
            stream.Seek(0, System.IO.SeekOrigin.Begin);
            byte[] array = new byte[stream.Length];
            stream.Read(array, 0, (int)stream.Length);
            // The serialized bytes are decoded as UTF-8; every later step works on this string
            // rather than on the object.
            string envioWS = System.Text.Encoding.UTF8.GetString(array);

            // Only "p" or "P" switches to the production schema namespace; any other value keeps
            // the namespace the serializer produced.
            if (envio.Ambiente.ToUpper().Equals("P"))
                envioWS = envioWS.Replace("xmlns=\"http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd\"", "xmlns=\"http://nfeleopoldina.portalfacil.com.br/nfseserv/schema/nfse_v201.xsd\"");

            // Replace changes every occurrence, so both the opening and closing root tags become
            // EnviarLoteRpsSincronoEnvio, matching the synchronous operation that is called below.
            envioWS = envioWS.Replace("EnviarLoteRpsEnvio", "EnviarLoteRpsSincronoEnvio");
            Log.WriteLine("ENVIO convertido\r\n" + envioWS);

			XmlDocument XMLDoc;
			XMLDoc = new XmlDocument();
            // Parsing here makes malformed output fail before any network call, and the signer
            // needs a DOM to insert signatures into.
            XMLDoc.LoadXml(envioWS);

            // Without a certificate the lot is sent unsigned; the https branch below would still
            // add a null certificate to the proxy's collection.
            if (certificado != null)
            {
                // Each Rps is signed first, referencing its InfDeclaracaoPrestacaoServico by Id,
                // so those signatures are already in the document when the LoteRps signature is
                // computed next.
                AssinadorXml.AssinaXML(certificado, "Rps", "Id", "InfDeclaracaoPrestacaoServico", ref XMLDoc);
                AssinadorXml.AssinaXML(certificado, "LoteRps", "Id", null, ref XMLDoc);
            }

            // OuterXml carries the signatures added to XMLDoc; from here on envioWS is the signed
            // text that is sent.
            envioWS = XMLDoc.OuterXml;
            Log.WriteLine("ENVIO assinado\r\n" + envioWS);

            string respostaWS;

            // Only the exact lowercase "h" selects the homologation proxy; every other value,
            // including "H", uses the production proxy class, although the endpoint is always the
            // url argument.
            if (envio.Ambiente != "h")
            {
                NfseWSService ws = new NfseWSService();

                ws.Url = url;

                // StartsWith is case-sensitive, so a URL written as "HTTPS" would be called
                // without the client certificate.
                if (url.StartsWith("https"))
                    ws.ClientCertificates.Add(certificado);

                // This is a static, process-wide setting: it disables the Expect: 100-continue
                // handshake for this and every later request in the process.
                System.Net.ServicePointManager.Expect100Continue = false;

                Log.WriteLine("URL FINAL: " + ws.Url);
                // The call runs outside the try block, so a network or SOAP fault propagates to
                // the caller instead of becoming an E99 message.
                respostaWS = ws.RecepcionarLoteRpsSincrono(CABECALHO, envioWS);
            }
            else
            {
                proxy_leopoldina_hom.NfseWSService ws = new proxy_leopoldina_hom.NfseWSService();

                ws.Url = url;

                if (url.StartsWith("https"))
                    ws.ClientCertificates.Add(certificado);

                System.Net.ServicePointManager.Expect100Continue = false;

                Log.WriteLine("URL FINAL: " + ws.Url);
                respostaWS = ws.RecepcionarLoteRpsSincrono(CABECALHO, envioWS);
            }

            Log.WriteLine("RESPOSTA\r\n" + respostaWS);

            XmlDocument doc = new XmlDocument();
            // With no resolver the parser fetches no external DTDs or entities named in the reply.
            doc.XmlResolver = null;
            XmlNodeList xNLProtocolo = null;
            XmlNodeList xNLData = null;
            XmlNodeList xNLMsgRet = null;

            try
            {
                doc.LoadXml(respostaWS);

                // The "*" namespace argument matches these local names in any namespace, so the
                // reply's own namespace does not matter.
                xNLProtocolo = doc.GetElementsByTagName("Protocolo", "*");
                xNLData = doc.GetElementsByTagName("DataRecebimento", "*");

                xNLMsgRet = doc.GetElementsByTagName("MensagemRetorno", "*");

                //Remonta a resposta para que ela facil
                if (xNLProtocolo != null && xNLProtocolo.Count > 0)
                {
                    // NumeroLote comes from the original request, not from the reply;
                    // DataRecebimento and Protocolo take the first match of each, and a reply with
                    // Protocolo but no DataRecebimento throws and lands in the catch below.
                    resposta = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" +
                        "<EnviarLoteRpsResposta xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><NumeroLote>" +
                        envio.EnviarLoteRpsEnvio.LoteRps.NumeroLote + "</NumeroLote><DataRecebimento>" + xNLData[0].InnerText + "</DataRecebimento><Protocolo>" + xNLProtocolo[0].InnerText + "</Protocolo></EnviarLoteRpsResposta>";
                }
                else if (xNLMsgRet != null && xNLMsgRet.Count > 0)
                {
                    // respostaWS is reused as an accumulator for the rebuilt messages; the raw
                    // reply has already been logged.
                    respostaWS = "";

                    foreach (XmlNode node in xNLMsgRet)
                    {
                        // The first three children of each MensagemRetorno are taken as Codigo,
                        // Mensagem and Correcao in that order, and each text is XML-escaped; a
                        // message with fewer than three children throws and falls into the catch.
                        respostaWS += "<MensagemRetorno><Codigo>" + System.Security.SecurityElement.Escape(node.ChildNodes.Item(0).InnerText) + "</Codigo><Mensagem>" + System.Security.SecurityElement.Escape(node.ChildNodes.Item(1).InnerText) + "</Mensagem><Correcao>" + System.Security.SecurityElement.Escape(node.ChildNodes.Item(2).InnerText) + "</Correcao></MensagemRetorno>";
                    }

                    resposta = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" +
                        "<EnviarLoteRpsResposta xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns=\"http://www.abrasf.org.br/nfse.xsd\">" +
                        "<ListaMensagemRetorno>" + respostaWS + "</ListaMensagemRetorno></EnviarLoteRpsResposta>";
                }
            }
            catch (Exception e)
            {
                // Any failure while parsing or rebuilding the reply ends up here and is reported
                // as a single E99 message carrying the exception text.
                Log.WriteLine("Nota com erro 2: catch: " + e.Message);
                resposta = "<EnviarLoteRpsResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><ListaMensagemRetorno><MensagemRetorno><Codigo>E99</Codigo><Mensagem>Verficiar Log do integrador para identificar erro</Mensagem><Correcao>" + e.Message + "</Correcao></MensagemRetorno></ListaMensagemRetorno></EnviarLoteRpsResposta>";
            }
        }

        /// <summary>
        /// Same pipeline as BeltaroEnviarLoteRps, but the signed lot is validated against the local
        /// schema and the reply is deserialized and re-serialized as a
        /// nfsetipos.ConsultarLoteRpsResposta. Nothing here is wrapped in try, so conversion,
        /// validation, network and deserialization errors all reach the caller.
        /// </summary>
        public void BeltaroEnviarLoteRpsSincrono(nfsetipos.BeltaroEnviarLoteRpsEnvio envio, string url, System.Security.Cryptography.X509Certificates.X509Certificate2 certificado, int tentativas, int intervalo, ref string resposta)
        {
            Log.WriteLine("plugin_leopoldina_cabofrio BeltaroEnviarLoteRpsSincrono " + VERSAO);

            EnviarLoteRpsEnvio envioTp = ConverteEnviarLoteRpsEnvio(envio);

            Stream stream = new MemoryStream(512000);
            System.Xml.Serialization.XmlSerializer xmlS = new System.Xml.Serialization.XmlSerializer(typeof(nfse_leopoldina.EnviarLoteRpsEnvio));
            xmlS.Serialize(stream, envioTp);
            stream.Seek(0, System.IO.SeekOrigin.Begin);
            byte[] array = new byte[stream.Length];
            stream.Read(array, 0, (int)stream.Length);
            // Here the root element is renamed before the namespace patch; the two replacements
            // touch different text, so the order gives the same result as in BeltaroEnviarLoteRps.
            string envioWS = System.Text.Encoding.UTF8.GetString(array).Replace("EnviarLoteRpsEnvio", "EnviarLoteRpsSincronoEnvio");

            if (envio.Ambiente.ToUpper().Equals("P"))
                envioWS = envioWS.Replace("xmlns=\"http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd\"", "xmlns=\"http://nfeleopoldina.portalfacil.com.br/nfseserv/schema/nfse_v201.xsd\"");

            Log.WriteLine("ENVIO convertido\r\n" + envioWS);

            //validaXML
			XmlDocument XMLDoc;
			XMLDoc = new XmlDocument();
            XMLDoc.LoadXml(envioWS);

            if (certificado != null)
            {
                // Signing order matches BeltaroEnviarLoteRps: every Rps first, then the enclosing
                // LoteRps.
                AssinadorXml.AssinaXML(certificado, "Rps", "Id", "InfDeclaracaoPrestacaoServico", ref XMLDoc);
                AssinadorXml.AssinaXML(certificado, "LoteRps", "Id", null, ref XMLDoc);
            }

            envioWS = XMLDoc.OuterXml;
            Log.WriteLine("ENVIO assinado\r\n" + envioWS);

            // Validation runs on the signed DOM, after envioWS has been taken from it, so the
            // schema must accept the inserted signature elements.
            ValidadorXml.ValidaXML(NAMESPACE, "nfse_leopoldina.xsd", XMLDoc);

            string respostaWS;

            if (envio.Ambiente != "h")
            {
                NfseWSService ws = new NfseWSService();

                ws.Url = url;

                if (url.StartsWith("https"))
                    ws.ClientCertificates.Add(certificado);

                System.Net.ServicePointManager.Expect100Continue = false;

                respostaWS = ws.RecepcionarLoteRpsSincrono(CABECALHO, envioWS);
            }
            else
            {
                proxy_leopoldina_hom.NfseWSService ws = new proxy_leopoldina_hom.NfseWSService();

                ws.Url = url;

                if (url.StartsWith("https"))
                    ws.ClientCertificates.Add(certificado);

                System.Net.ServicePointManager.Expect100Continue = false;

                respostaWS = ws.RecepcionarLoteRpsSincrono(CABECALHO, envioWS);
            }

            Log.WriteLine("RESPOSTA\r\n" + respostaWS);

            // Replies that put Rps directly under DeclaracaoPrestacaoServico are wrapped so they
            // match the class layout, which expects an InfDeclaracaoPrestacaoServico level in
            // between; every occurrence in the reply is wrapped.
            if (respostaWS.Contains("<DeclaracaoPrestacaoServico><Rps"))
            {
                respostaWS = respostaWS.Replace("<DeclaracaoPrestacaoServico>", "<DeclaracaoPrestacaoServico><InfDeclaracaoPrestacaoServico>");
                respostaWS = respostaWS.Replace("</DeclaracaoPrestacaoServico>", "</InfDeclaracaoPrestacaoServico></DeclaracaoPrestacaoServico>");
            }

            // A fresh stream is filled with the UTF-8 bytes of the patched reply and rewound so
            // the serializer reads from the start.
            stream = new MemoryStream(512000);
            array = System.Text.Encoding.UTF8.GetBytes(respostaWS);
            stream.Write(array, 0, array.Length);
            stream.Seek(0, SeekOrigin.Begin);

            xmlS = new XmlSerializer(typeof(nfse_leopoldina.EnviarLoteRpsSincronoResposta));
            // Deserialization needs the root element and namespace declared on
            // EnviarLoteRpsSincronoResposta; a reply with another root throws
            // InvalidOperationException here.
            nfse_leopoldina.EnviarLoteRpsSincronoResposta respWS = (nfse_leopoldina.EnviarLoteRpsSincronoResposta)xmlS.Deserialize(stream);
            // Note that the synchronous send result is converted into the ConsultarLoteRpsResposta
            // shape, with Situacao 3 for message lists and 4 for an issued note.
            nfsetipos.ConsultarLoteRpsResposta lote = ConverteEnviarLoteRpsSincronoResposta(respWS);

            stream = new MemoryStream(512000);
            xmlS = new XmlSerializer(typeof(nfsetipos.ConsultarLoteRpsResposta));
            xmlS.Serialize(stream, lote);
            stream.Seek(0, System.IO.SeekOrigin.Begin);
            array = new byte[stream.Length];
            stream.Read(array, 0, (int)stream.Length);

            // The final text is whatever XmlSerializer wrote for the integrator's type, decoded as
            // UTF-8.
            resposta = System.Text.Encoding.UTF8.GetString(array);
        }

        /// <summary>
        /// Queries a lot by protocol. The request is not signed; the reply is converted by
        /// ConverteConsultarLoteRpsRespostaOrig, which never throws because it catches its own
        /// errors.
        /// </summary>
        public void BeltaroConsultarLoteRps(nfsetipos.BeltaroConsultarLoteRpsEnvio envio, string url, System.Security.Cryptography.X509Certificates.X509Certificate2 certificado, ref string resposta)
        {
            Log.WriteLine("plugin_leopoldina_cabofrio BeltaroConsultarLoteRps " + VERSAO);

            ConsultarLoteRpsEnvio envioTp = ConverteConsultarLoteRpsEnvio(envio);

            Stream stream = new MemoryStream(512000);
            System.Xml.Serialization.XmlSerializer xmlS = new System.Xml.Serialization.XmlSerializer(typeof(nfse_leopoldina.ConsultarLoteRpsEnvio));
            xmlS.Serialize(stream, envioTp);
            stream.Seek(0, SeekOrigin.Begin);
            byte[] array = new byte[stream.Length];
            stream.Read(array, 0, (int)stream.Length);
            string envioWS = System.Text.Encoding.UTF8.GetString(array);

            if (envio.Ambiente.ToUpper().Equals("P"))
                envioWS = envioWS.Replace("xmlns=\"http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd\"", "xmlns=\"http://nfeleopoldina.portalfacil.com.br/nfseserv/schema/nfse_v201.xsd\"");

            Log.WriteLine("ENVIO convertido\r\n" + envioWS);
            // Only this exact declaration form is removed; a declaration carrying an encoding
            // attribute would be left in place.
            envioWS = envioWS.Replace("<?xml version=\"1.0\"?>", "");

			XmlDocument XMLDoc;
			XMLDoc = new XmlDocument();
            // XMLDoc is loaded only so malformed XML throws before the call; the string envioWS is
            // what is actually sent.
            XMLDoc.LoadXml(envioWS);
         
            string respostaWS;
            if (envio.Ambiente != "h")
            {
                NfseWSService ws = new NfseWSService();

                ws.Url = url;

                if (url.StartsWith("https"))
                    ws.ClientCertificates.Add(certificado);

                System.Net.ServicePointManager.Expect100Continue = false;

                respostaWS = ws.ConsultarLoteRps(CABECALHO, envioWS);
            }
            else
            {
                proxy_leopoldina_hom.NfseWSService ws = new proxy_leopoldina_hom.NfseWSService();

                ws.Url = url;

                if (url.StartsWith("https"))
                    ws.ClientCertificates.Add(certificado);

                System.Net.ServicePointManager.Expect100Continue = false;

                respostaWS = ws.ConsultarLoteRps(CABECALHO, envioWS);
            }
            Log.WriteLine("RESPOSTA\r\n" + respostaWS);

            // Only the self-closing empty form is removed; an empty list written with separate
            // open and close tags is left in the reply.
            respostaWS = respostaWS.Replace("<ListaMensagemRetorno/>", "");

            resposta = ConverteConsultarLoteRpsRespostaOrig(respostaWS, envio);
            Log.WriteLine("RESPOSTA convertida\r\n" + resposta);
        }

        /// <summary>
        /// Looks up the note issued for one RPS. A reply with any CompNfse element is summarised by
        /// MontaCompNfse; otherwise every MensagemRetorno is rebuilt, which yields an empty
        /// ListaMensagemRetorno when the reply has neither.
        /// </summary>
        public void BeltaroConsultarNfseRps(nfsetipos.BeltaroConsultarNfseRpsEnvio envio, string url, System.Security.Cryptography.X509Certificates.X509Certificate2 certificado, ref string resposta)
        {
            Log.WriteLine("plugin_leopoldina_cabofrio BeltaroConsultarNfseRps " + VERSAO);

            ConsultarNfseRpsEnvio envioTp = ConverteConsultarNfseRpsEnvio(envio);

            Stream stream = new MemoryStream(512000);
            System.Xml.Serialization.XmlSerializer xmlS = new System.Xml.Serialization.XmlSerializer(typeof(nfse_leopoldina.ConsultarNfseRpsEnvio));
            xmlS.Serialize(stream, envioTp);
            stream.Seek(0, System.IO.SeekOrigin.Begin);
            byte[] array = new byte[stream.Length];
            stream.Read(array, 0, (int)stream.Length);
            string envioWS = System.Text.Encoding.UTF8.GetString(array);

            if (envio.Ambiente.ToUpper().Equals("P"))
                envioWS = envioWS.Replace("xmlns=\"http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd\"", "xmlns=\"http://nfeleopoldina.portalfacil.com.br/nfseserv/schema/nfse_v201.xsd\"");

            Log.WriteLine("ENVIO convertido\r\n" + envioWS);
            envioWS = envioWS.Replace("<?xml version=\"1.0\"?>", "");

			XmlDocument XMLDoc;
			XMLDoc = new XmlDocument();
            XMLDoc.LoadXml(envioWS);

            string respostaWS;

            if (envio.Ambiente != "h")
            {
                NfseWSService ws = new NfseWSService();

                ws.Url = url;

                if (url.StartsWith("https"))
                    ws.ClientCertificates.Add(certificado);

                System.Net.ServicePointManager.Expect100Continue = false;

                // The CpfCnpj of the prestador in the request, read below, is the key
                // MontaCompNfse uses to look up the note-number parameter.
                respostaWS = ws.ConsultarNfsePorRps(CABECALHO, envioWS);
            }
            else
            {
                proxy_leopoldina_hom.NfseWSService ws = new proxy_leopoldina_hom.NfseWSService();

                ws.Url = url;

                if (url.StartsWith("https"))
                    ws.ClientCertificates.Add(certificado);

                System.Net.ServicePointManager.Expect100Continue = false;

                respostaWS = ws.ConsultarNfsePorRps(CABECALHO, envioWS);
            }

            Log.WriteLine("RESPOSTA\r\n" + respostaWS);

            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                // A reply that is not well-formed XML throws here and becomes the E99 message in
                // the catch.
                doc.LoadXml(respostaWS);

                XmlNodeList xNLCompNfse = doc.GetElementsByTagName("CompNfse", "*");

                //Remonta a resposta para que ela fique no padrao
                if (xNLCompNfse != null && xNLCompNfse.Count > 0)
                {
                    resposta = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" +
                              "<ConsultarNfseRpsResposta xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns=\"http://www.abrasf.org.br/nfse.xsd\">" +
                              MontaCompNfse(respostaWS, envio.ConsultarNfseRpsEnvio.Prestador.CpfCnpj.Item) + "</ConsultarNfseRpsResposta>";
                }
                else
                {
                    XmlNodeList xNLMsgRet = doc.GetElementsByTagName("MensagemRetorno", "*");
                    respostaWS = "";

                    foreach (XmlNode node in xNLMsgRet)
                    {
                        // Unlike BeltaroEnviarLoteRps, missing children are tolerated: each of the
                        // three positions becomes an empty string when the node has fewer
                        // children.
                        string codigo = node.ChildNodes.Item(0) != null ? System.Security.SecurityElement.Escape(node.ChildNodes.Item(0).InnerText) : "";
                        string mensagem = node.ChildNodes.Item(1) != null ? System.Security.SecurityElement.Escape(node.ChildNodes.Item(1).InnerText) : "";
                        string correcao = node.ChildNodes.Item(2) != null ? System.Security.SecurityElement.Escape(node.ChildNodes.Item(2).InnerText) : "";
                        respostaWS += "<MensagemRetorno><Codigo>" + codigo + "</Codigo><Mensagem>" + mensagem + "</Mensagem><Correcao>" + correcao + "</Correcao></MensagemRetorno>";
                    }

                    resposta = "<ConsultarNfseRpsResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\">" +
                    "<ListaMensagemRetorno>" + respostaWS + "</ListaMensagemRetorno></ConsultarNfseRpsResposta>";
                }
            }
            catch (Exception e)
            {
                Log.WriteLine("Nota com erro 2: catch: " + e.Message);
                // The exception text is concatenated into Correcao as it is.
                resposta = "<ConsultarNfseRpsResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><ListaMensagemRetorno><MensagemRetorno><Codigo>E99</Codigo><Mensagem>Erro de exceção no plugin_ginfes</Mensagem><Correcao>" + e.Message + "</Correcao></MensagemRetorno></ListaMensagemRetorno></ConsultarNfseRpsResposta>"; 
            }

            Log.WriteLine("RESPOSTA convertida\r\n" + resposta);
        }
        
        /// <summary>
        /// Queries notes by a number range. Success is recognised by the presence of a ListaNfse
        /// element; otherwise the returned messages are normalised so every entry has a non-empty
        /// Mensagem.
        /// </summary>
        public void BeltaroConsultarNfse(nfsetipos.BeltaroConsultarNfseEnvio envio, string url, System.Security.Cryptography.X509Certificates.X509Certificate2 certificado, ref string resposta)
        {
            Log.WriteLine("plugin_leopoldina_cabofrio BeltaroConsultarNfse " + VERSAO);

            ConsultarNfseFaixaEnvio envioTp = ConverteConsultarNfseEnvio(envio);

            Stream stream = new MemoryStream(512000);
            System.Xml.Serialization.XmlSerializer xmlS = new System.Xml.Serialization.XmlSerializer(typeof(nfse_leopoldina.ConsultarNfseFaixaEnvio));
            xmlS.Serialize(stream, envioTp);
            stream.Seek(0, System.IO.SeekOrigin.Begin);
            byte[] array = new byte[stream.Length];
            stream.Read(array, 0, (int)stream.Length);
            string envioWS = System.Text.Encoding.UTF8.GetString(array);

            if (envio.Ambiente.ToUpper().Equals("P"))
                envioWS = envioWS.Replace("xmlns=\"http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd\"", "xmlns=\"http://nfeleopoldina.portalfacil.com.br/nfseserv/schema/nfse_v201.xsd\"");

            Log.WriteLine("ENVIO convertido\r\n" + envioWS);

			XmlDocument XMLDoc;
			XMLDoc = new XmlDocument();
            XMLDoc.LoadXml(envioWS);

            string respostaWS;

            if (envio.Ambiente != "h")
            {
                NfseWSService ws = new NfseWSService();

                ws.Url = url;

                if (url.StartsWith("https"))
                    ws.ClientCertificates.Add(certificado);

                System.Net.ServicePointManager.Expect100Continue = false;

                // The range request is sent unsigned, like the other queries.
                respostaWS = ws.ConsultarNfsePorFaixa(CABECALHO, envioWS);
            }
            else
            {
                proxy_leopoldina_hom.NfseWSService ws = new proxy_leopoldina_hom.NfseWSService();

                ws.Url = url;

                if (url.StartsWith("https"))
                    ws.ClientCertificates.Add(certificado);

                System.Net.ServicePointManager.Expect100Continue = false;

                respostaWS = ws.ConsultarNfsePorFaixa(CABECALHO, envioWS);
            }

            Log.WriteLine("RESPOSTA\r\n" + respostaWS);

            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.LoadXml(respostaWS);

                XmlNodeList xNLListaNfse = doc.GetElementsByTagName("ListaNfse", "*");

                //Remonta a resposta para que ela facil
                if (xNLListaNfse != null && xNLListaNfse.Count > 0)
                {
                    // MontaCompNfse reads only the first occurrence of each element, so even a
                    // range reply listing several notes produces one CompNfse inside ListaNfse.
                    resposta = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><ConsultarNfseFaixaResposta xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><ListaNfse>" +
                               MontaCompNfse(respostaWS, envio.ConsultarNfseFaixaEnvio.Prestador.CpfCnpj.Item) + "</ListaNfse></ConsultarNfseFaixaResposta>";
                }
                else
                {
                    XmlNodeList xNLMsgRet = doc.GetElementsByTagName("MensagemRetorno", "*");
                    respostaWS = "";

                    foreach (XmlNode node in xNLMsgRet)
                    {
                        string codigo = node.ChildNodes.Item(0) != null ? System.Security.SecurityElement.Escape(node.ChildNodes.Item(0).InnerText) : "";
                        string mensagem = node.ChildNodes.Item(1) != null ? System.Security.SecurityElement.Escape(node.ChildNodes.Item(1).InnerText) : "";
                        string correcao = node.ChildNodes.Item(2) != null ? System.Security.SecurityElement.Escape(node.ChildNodes.Item(2).InnerText) : "";

                        // When Mensagem is blank the entry is treated as unstructured: Codigo
                        // becomes E99 and the original first child moves into Mensagem. For
                        // example, a MensagemRetorno whose only child holds "X" yields Codigo E99
                        // and Mensagem X. Correcao is written only when it is non-blank.
                        respostaWS += "<MensagemRetorno><Codigo>" + (mensagem.Trim() != "" ? codigo : "E99") + "</Codigo><Mensagem>" + (mensagem.Trim() != "" ? mensagem : codigo) + "</Mensagem>" +
                             (correcao.Trim() != "" ? "<Correcao>" + correcao + "</Correcao>" : "") + "</MensagemRetorno>";
                    }

                    resposta = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><ConsultarNfseFaixaResposta xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><ListaMensagemRetorno>" +
                    respostaWS + "</ListaMensagemRetorno></ConsultarNfseFaixaResposta>";
                }
            }
            catch (Exception e)
            {
                Log.WriteLine("Nota com erro 2: catch: " + e.Message);
                resposta = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><ConsultarNfseFaixaResposta xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><ListaMensagemRetorno><MensagemRetorno><Codigo>E99</Codigo><Mensagem>Erro de exceção no plugin_ginfes</Mensagem><Correcao>" + e.Message + "</Correcao></MensagemRetorno></ListaMensagemRetorno></ConsultarNfseFaixaResposta>"; 
            }

            Log.WriteLine("RESPOSTA convertida\r\n" + resposta);
        }
        
        /// <summary>
        /// Cancels one note. Only InfPedidoCancelamento is signed, and the reply is turned into
        /// either a confirmation built from the request data or a message list by
        /// ConverteCancelarNfseRespostaOrig.
        /// </summary>
        public void BeltaroCancelarNfse(nfsetipos.BeltaroCancelarNfseEnvio envio, string url, System.Security.Cryptography.X509Certificates.X509Certificate2 certificado, ref string resposta)
        {
            Log.WriteLine("plugin_leopoldina BeltaroCancelarNfse " + VERSAO);

            CancelarNfseEnvio envioTp = ConverteCancelarNfseEnvio(envio);

            Stream stream = new MemoryStream(512000);
            System.Xml.Serialization.XmlSerializer xmlS = new System.Xml.Serialization.XmlSerializer(typeof(nfse_leopoldina.CancelarNfseEnvio));
            xmlS.Serialize(stream, envioTp);
            stream.Seek(0, System.IO.SeekOrigin.Begin);
            byte[] array = new byte[stream.Length];
            stream.Read(array, 0, (int)stream.Length);
            string envioWS = System.Text.Encoding.UTF8.GetString(array);

            if (envio.Ambiente.ToUpper().Equals("P"))
                envioWS = envioWS.Replace("xmlns=\"http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd\"", "xmlns=\"http://nfeleopoldina.portalfacil.com.br/nfseserv/schema/nfse_v201.xsd\"");

            Log.WriteLine("ENVIO convertido\r\n" + envioWS);

			XmlDocument XMLDoc;
			XMLDoc = new XmlDocument();
            XMLDoc.LoadXml(envioWS);

            if (certificado != null)
            {
                // The signature references InfPedidoCancelamento through its Id attribute, so that
                // Id must be present in the request.
                AssinadorXml.AssinaXML(certificado, "InfPedidoCancelamento", "Id", null, ref XMLDoc);
                // envioWS takes the signed text only inside this branch; without a certificate the
                // unsigned serializer output is sent, XML declaration included.
                envioWS = XMLDoc.OuterXml;
            }

            Log.WriteLine("ENVIO assinado\r\n" + envioWS);

            string respostaWS;
            if (envio.Ambiente != "h")
            {
                NfseWSService ws = new NfseWSService();

                ws.Url = url;

                if (url.StartsWith("https"))
                    ws.ClientCertificates.Add(certificado);

                System.Net.ServicePointManager.Expect100Continue = false;

                respostaWS = ws.CancelarNfse(CABECALHO, envioWS);
            }
            else
            {
                proxy_leopoldina_hom.NfseWSService ws = new proxy_leopoldina_hom.NfseWSService();

                ws.Url = url;

                if (url.StartsWith("https"))
                    ws.ClientCertificates.Add(certificado);

                System.Net.ServicePointManager.Expect100Continue = false;

                respostaWS = ws.CancelarNfse(CABECALHO, envioWS);
            }
            Log.WriteLine("RESPOSTA\r\n" + respostaWS);

            // The conversion catches its own errors, so a malformed reply becomes an E99 message
            // rather than an exception.
            resposta = ConverteCancelarNfseRespostaOrig(respostaWS, envio);
            
            Log.WriteLine("RESPOSTA convertida\r\n" + resposta);
        }
        
        /// <summary>
        /// Copies the integrator's lot into the service's types, one RPS at a time. ListaRps is
        /// sized by QuantidadeRps and the loop reads the original list by the same index, so the
        /// source must hold at least that many entries; QuantidadeRps must also not be negative.
        /// </summary>
        public EnviarLoteRpsEnvio ConverteEnviarLoteRpsEnvio(nfsetipos.BeltaroEnviarLoteRpsEnvio orig)
        {
            EnviarLoteRpsEnvio dest = new EnviarLoteRpsEnvio();

            dest.LoteRps = new tcLoteRps();
            dest.LoteRps.Id = orig.EnviarLoteRpsEnvio.LoteRps.Id;
            // The lot version is fixed at 2.01, matching CABECALHO.
            dest.LoteRps.versao = "2.01";
            dest.LoteRps.NumeroLote = orig.EnviarLoteRpsEnvio.LoteRps.NumeroLote;

            dest.LoteRps.CpfCnpj = new tcCpfCnpj();
            // Any value other than Cnpj is mapped to Cpf, so the choice never stays unset.
            dest.LoteRps.CpfCnpj.ItemElementName = orig.EnviarLoteRpsEnvio.LoteRps.CpfCnpj.ItemElementName == nfsetipos.ItemChoiceType.Cnpj ? ItemChoiceType.Cnpj : ItemChoiceType.Cpf;
            dest.LoteRps.CpfCnpj.Item = orig.EnviarLoteRpsEnvio.LoteRps.CpfCnpj.Item;

            dest.LoteRps.InscricaoMunicipal = orig.EnviarLoteRpsEnvio.LoteRps.InscricaoMunicipal;
            dest.LoteRps.QuantidadeRps = orig.EnviarLoteRpsEnvio.LoteRps.QuantidadeRps;
            dest.LoteRps.ListaRps = new tcDeclaracaoPrestacaoServico[dest.LoteRps.QuantidadeRps];

            for (int i = 0; i < dest.LoteRps.QuantidadeRps; i++)
            {
                dest.LoteRps.ListaRps[i] = new tcDeclaracaoPrestacaoServico();
                dest.LoteRps.ListaRps[i].InfDeclaracaoPrestacaoServico = new tcInfDeclaracaoPrestacaoServico();

                tcInfDeclaracaoPrestacaoServico destInf = dest.LoteRps.ListaRps[i].InfDeclaracaoPrestacaoServico;
                nfsetipos.tcInfDeclaracaoPrestacaoServico origInf = orig.EnviarLoteRpsEnvio.LoteRps.ListaRps[i].InfDeclaracaoPrestacaoServico;
                
                destInf.Rps = new tcInfRps();

                tcInfRps dest_Rps = destInf.Rps;
                nfsetipos.tcInfRps orig_Rps = origInf.Rps;

                // Competencia is copied as is, while only the fields listed below are carried
                // over; Intermediario is always cleared.
                destInf.Competencia = origInf.Competencia;

                destInf.Servico = new tcDadosServico();

                tcDadosServico dest_Servico = destInf.Servico;
                nfsetipos.tcDadosServico orig_Servico = origInf.Servico;

                destInf.Id = origInf.Id;
                dest_Rps.Id = orig_Rps.Id;

                dest_Rps.IdentificacaoRps = new tcIdentificacaoRps();
                // The RPS number is normalised through int, then left-padded to at least five
                // digits: "7" becomes "00007", "000123" becomes "123" and then "00123", and
                // "123456" stays as it is. A non-numeric value or one beyond int range throws
                // FormatException or OverflowException.
                dest_Rps.IdentificacaoRps.Numero = int.Parse(orig_Rps.IdentificacaoRps.Numero).ToString();
                while (dest_Rps.IdentificacaoRps.Numero.Length < 5)
                {
                    dest_Rps.IdentificacaoRps.Numero = "0" + dest_Rps.IdentificacaoRps.Numero;
                }

                dest_Rps.IdentificacaoRps.Serie = orig_Rps.IdentificacaoRps.Serie;
                dest_Rps.IdentificacaoRps.Tipo = orig_Rps.IdentificacaoRps.Tipo;

                dest_Rps.DataEmissao = orig_Rps.DataEmissao;
                dest_Rps.Status = orig_Rps.Status;

                if (orig_Rps.RpsSubstituido != null)
                {
                    dest_Rps.RpsSubstituido = new tcIdentificacaoRps();
                    // The substituted RPS number is copied unchanged, without the padding applied
                    // to the main number.
                    dest_Rps.RpsSubstituido.Numero = orig_Rps.RpsSubstituido.Numero;
                    dest_Rps.RpsSubstituido.Serie = orig_Rps.RpsSubstituido.Serie;
                    dest_Rps.RpsSubstituido.Tipo = orig_Rps.RpsSubstituido.Tipo;
                }
                else
                    dest_Rps.RpsSubstituido = null;

                // Each XSpecified flag tells XmlSerializer whether to write the matching optional
                // element, so flag and value are always copied together.
                destInf.RegimeEspecialTributacaoSpecified = origInf.RegimeEspecialTributacaoSpecified;
                destInf.RegimeEspecialTributacao = origInf.RegimeEspecialTributacao;
                destInf.OptanteSimplesNacional = origInf.OptanteSimplesNacional;
                destInf.IncentivoFiscal = origInf.IncentivoFiscal;

                dest_Servico.Valores = new nfse_leopoldina.tcValoresDeclaracaoServico();

                nfse_leopoldina.tcValoresDeclaracaoServico dest_Valores = dest_Servico.Valores;
                nfsetipos.tcValoresDeclaracaoServico orig_Valores = orig_Servico.Valores;

                // Formatting with "############0.00" rounds to two decimal places, and parsing
                // brings it back to decimal: 10.456 becomes "10.46" and then 10.46. Both calls use
                // the current culture, so the decimal separator round-trips.
                dest_Valores.ValorServicos = decimal.Parse(orig_Valores.ValorServicos.ToString("############0.00"));
                dest_Valores.ValorDeducoes = decimal.Parse(orig_Valores.ValorDeducoes.ToString("############0.00"));
                dest_Valores.ValorDeducoesSpecified = orig_Valores.ValorDeducoesSpecified;
                dest_Valores.ValorPis = decimal.Parse(orig_Valores.ValorPis.ToString("############0.00"));
                dest_Valores.ValorPisSpecified = orig_Valores.ValorPisSpecified;
                dest_Valores.ValorCofins = decimal.Parse(orig_Valores.ValorCofins.ToString("############0.00"));
                dest_Valores.ValorCofinsSpecified = orig_Valores.ValorCofinsSpecified;
                dest_Valores.ValorInss = decimal.Parse(orig_Valores.ValorInss.ToString("############0.00"));
                dest_Valores.ValorInssSpecified = orig_Valores.ValorInssSpecified;
                dest_Valores.ValorIr = decimal.Parse(orig_Valores.ValorIr.ToString("############0.00"));
                dest_Valores.ValorIrSpecified = orig_Valores.ValorIrSpecified;
                dest_Valores.ValorCsll = decimal.Parse(orig_Valores.ValorCsll.ToString("############0.00"));
                dest_Valores.ValorCsllSpecified = orig_Valores.ValorCsllSpecified;
                dest_Valores.OutrasRetencoes = decimal.Parse(orig_Valores.OutrasRetencoes.ToString("############0.00"));
                dest_Valores.OutrasRetencoesSpecified = orig_Valores.OutrasRetencoesSpecified;
                dest_Valores.ValorIss = decimal.Parse(orig_Valores.ValorIss.ToString("############0.00"));
                dest_Valores.ValorIssSpecified = orig_Valores.ValorIssSpecified;
                // The rate is divided by 100 without rounding, turning a percentage into a
                // fraction: 5 becomes 0.05.
                dest_Valores.Aliquota = (orig_Valores.Aliquota / 100);
                dest_Valores.AliquotaSpecified = orig_Valores.AliquotaSpecified;
                // Both discount values go through the same two-decimal rounding as the other
                // amounts.
                dest_Valores.DescontoIncondicionado = decimal.Parse(orig_Valores.DescontoIncondicionado.ToString("############0.00"));
                dest_Valores.DescontoIncondicionadoSpecified = orig_Valores.DescontoIncondicionadoSpecified;
                dest_Valores.DescontoCondicionado = decimal.Parse(orig_Valores.DescontoCondicionado.ToString("############0.00"));
                dest_Valores.DescontoCondicionadoSpecified = orig_Valores.DescontoCondicionadoSpecified;

                dest_Servico.IssRetido = orig_Servico.IssRetido;
                dest_Servico.ResponsavelRetencao = orig_Servico.ResponsavelRetencao;
                dest_Servico.ItemListaServico = orig_Servico.ItemListaServico;
                dest_Servico.CodigoCnaeSpecified = orig_Servico.CodigoCnaeSpecified;
                dest_Servico.CodigoCnae = orig_Servico.CodigoCnae;
                dest_Servico.CodigoTributacaoMunicipio = orig_Servico.CodigoTributacaoMunicipio;
                dest_Servico.Discriminacao = orig_Servico.Discriminacao;
                dest_Servico.CodigoMunicipio = orig_Servico.CodigoMunicipio;
                dest_Servico.CodigoPais = orig_Servico.CodigoPais;
                dest_Servico.ExigibilidadeISS = orig_Servico.ExigibilidadeISS;
                dest_Servico.MunicipioIncidencia = orig_Servico.MunicipioIncidencia;
                dest_Servico.MunicipioIncidenciaSpecified = orig_Servico.MunicipioIncidenciaSpecified;
                dest_Servico.NumeroProcesso = orig_Servico.NumeroProcesso;              


                destInf.Prestador = new tcIdentificacaoPrestador();
                destInf.Prestador.CpfCnpj = new tcCpfCnpj();
                // The prestador is copied per RPS from its own InfDeclaracaoPrestacaoServico, not
                // from the lot header.
                destInf.Prestador.CpfCnpj.ItemElementName = origInf.Prestador.CpfCnpj.ItemElementName == nfsetipos.ItemChoiceType.Cnpj ? ItemChoiceType.Cnpj : ItemChoiceType.Cpf;
                destInf.Prestador.CpfCnpj.Item = origInf.Prestador.CpfCnpj.Item;
                destInf.Prestador.InscricaoMunicipal = origInf.Prestador.InscricaoMunicipal;

                destInf.TomadorServico = new tcDadosTomador();
                
                tcDadosTomador dest_Tomador = destInf.TomadorServico;
                // The source field is Tomador while the destination is TomadorServico; the rest of
                // the tomador is copied piece by piece below.
                nfsetipos.tcDadosTomador orig_Tomador = origInf.Tomador;

                if(orig_Tomador.IdentificacaoTomador != null)
                {
                    dest_Tomador.IdentificacaoTomador = new tcIdentificacaoTomador();
                    // A tomador identification without CpfCnpj still produces an
                    // IdentificacaoTomador element, just without the document number.
                    if(orig_Tomador.IdentificacaoTomador.CpfCnpj != null)
                    {
                        dest_Tomador.IdentificacaoTomador.CpfCnpj = new tcCpfCnpj();
                        dest_Tomador.IdentificacaoTomador.CpfCnpj.ItemElementName = orig_Tomador.IdentificacaoTomador.CpfCnpj.ItemElementName == nfsetipos.ItemChoiceType.Cnpj ? ItemChoiceType.Cnpj : ItemChoiceType.Cpf;
                        dest_Tomador.IdentificacaoTomador.CpfCnpj.Item = orig_Tomador.IdentificacaoTomador.CpfCnpj.Item;
                    }
                    // The borrower's municipal registration is sent only when the borrower is in the
                    // provider's city. This reads Tomador.Endereco before the
                    // null check further down, so a borrower with identification but no address
                    // throws here.
                    if (orig_Tomador.Endereco.CodigoMunicipio == orig.ComplementoLote.DadosPrestador.Endereco.CodigoMunicipio)
                    {
                        // When the two CodigoMunicipio values differ, InscricaoMunicipal stays
                        // null and XmlSerializer omits it.
                        dest_Tomador.IdentificacaoTomador.InscricaoMunicipal = orig_Tomador.IdentificacaoTomador.InscricaoMunicipal;
                    }
                }

                // RazaoSocial is copied even when IdentificacaoTomador is null.
                dest_Tomador.RazaoSocial = orig_Tomador.RazaoSocial;

                if (orig_Tomador.Endereco != null)
                {
                    dest_Tomador.Endereco = new tcEndereco();
                    dest_Tomador.Endereco.Endereco = orig_Tomador.Endereco.Endereco;
                    dest_Tomador.Endereco.Numero = orig_Tomador.Endereco.Numero;
                    dest_Tomador.Endereco.Complemento = orig_Tomador.Endereco.Complemento;
                    dest_Tomador.Endereco.Bairro = orig_Tomador.Endereco.Bairro;
                    dest_Tomador.Endereco.CodigoMunicipioSpecified = orig_Tomador.Endereco.CodigoMunicipioSpecified;
                    dest_Tomador.Endereco.CodigoMunicipio = orig_Tomador.Endereco.CodigoMunicipio;
                    dest_Tomador.Endereco.Uf = orig_Tomador.Endereco.Uf;
                    // The country code of the tomador's address is taken from the first entry of
                    // ComplementoServicos, not from the tomador's own address; that list must
                    // therefore have at least one entry with a Servico.
                    dest_Tomador.Endereco.CodigoPais = orig.ComplementoServicos[0].Servico.CodigoPais;
                    dest_Tomador.Endereco.Cep = orig_Tomador.Endereco.Cep;

                }

                // Contato is copied only when present; Telefone and Email are taken as they are.
                if (orig_Tomador.Contato != null)
                {
                    dest_Tomador.Contato = new tcContato();
                    dest_Tomador.Contato.Telefone = orig_Tomador.Contato.Telefone;
                    dest_Tomador.Contato.Email = orig_Tomador.Contato.Email;
                }

                destInf.Intermediario = null;
            }

            return dest;
        }


        private nfsetipos.EnviarLoteRpsResposta ConverteEnviarLoteRpsResposta(EnviarLoteRpsResposta orig)
        {
            nfsetipos.EnviarLoteRpsResposta dest = new nfsetipos.EnviarLoteRpsResposta();

            return dest;
        }

        /// <summary>
        /// Maps the deserialized synchronous reply by the runtime type of its Item. Both
        /// message-list forms give Situacao 3 with the messages converted; a ListaNfse gives
        /// Situacao 4 and one CompNfse. An Item of any other type leaves Situacao and Item at their
        /// defaults, and a null Item throws.
        /// </summary>
        private nfsetipos.ConsultarLoteRpsResposta ConverteEnviarLoteRpsSincronoResposta(nfse_leopoldina.EnviarLoteRpsSincronoResposta orig)
        {
            nfsetipos.ConsultarLoteRpsResposta dest = new nfsetipos.ConsultarLoteRpsResposta();

            if (orig.Item.GetType() == typeof(nfse_leopoldina.ListaMensagemRetorno))
            {
                dest.Situacao = 3;
                dest.Item = new nfsetipos.ListaMensagemRetorno();
                ConverteListaMensagemRetorno((nfse_leopoldina.ListaMensagemRetorno)orig.Item, (nfsetipos.ListaMensagemRetorno)dest.Item);
            }
            else if (orig.Item.GetType() == typeof(nfse_leopoldina.ListaMensagemRetornoLote))
            {
                dest.Situacao = 3;
                dest.Item = new nfsetipos.ListaMensagemRetorno();
                ConverteListaMensagemRetornoLote((nfse_leopoldina.ListaMensagemRetornoLote)orig.Item, (nfsetipos.ListaMensagemRetorno)dest.Item);
            }
            else if (orig.Item.GetType() == typeof(nfse_leopoldina.EnviarLoteRpsSincronoRespostaListaNfse))
            {
                dest.Situacao = 4;
                dest.Item = new nfsetipos.ConsultarLoteRpsRespostaListaNfse();

                // Exactly one CompNfse is produced, since the service's ListaNfse here holds a
                // single CompNfse rather than an array.
                nfsetipos.tcCompNfse[] tc = new nfsetipos.tcCompNfse[1];
                tc[0] = new nfsetipos.tcCompNfse();

                nfse_leopoldina.EnviarLoteRpsSincronoRespostaListaNfse listaNfse = (nfse_leopoldina.EnviarLoteRpsSincronoRespostaListaNfse)orig.Item;

                tc[0].Nfse = new nfsetipos.tcNfse();
                // The note version in the output is fixed at "2.00", independent of the 2.01 used
                // for sending.
                tc[0].Nfse.versao = "2.00";
                tc[0].Nfse.InfNfse = new nfsetipos.tcInfNfse();

                nfse_leopoldina.tcInfNfse nfseOrig = listaNfse.CompNfse.Nfse.InfNfse;
                nfsetipos.tcInfNfse nfseDest = tc[0].Nfse.InfNfse;

                // Only the fields ConverteNfse copies reach the result; service values and parties
                // are left empty.
                ConverteNfse(nfseOrig, nfseDest);
                ((nfsetipos.ConsultarLoteRpsRespostaListaNfse)dest.Item).CompNfse = tc;
            }

            return dest;
        }

        /// <summary>
        /// Builds the protocol query: the prestador's CpfCnpj and InscricaoMunicipal plus the
        /// protocol string, nothing else.
        /// </summary>
        public ConsultarLoteRpsEnvio ConverteConsultarLoteRpsEnvio(nfsetipos.BeltaroConsultarLoteRpsEnvio orig)
        {
            ConsultarLoteRpsEnvio dest = new ConsultarLoteRpsEnvio();

            dest.Prestador = new tcIdentificacaoPrestador();
            dest.Prestador.CpfCnpj = new tcCpfCnpj();
            dest.Prestador.CpfCnpj.ItemElementName = orig.ConsultarLoteRpsEnvio.Prestador.CpfCnpj.ItemElementName == nfsetipos.ItemChoiceType.Cnpj ? ItemChoiceType.Cnpj : ItemChoiceType.Cpf;
            dest.Prestador.CpfCnpj.Item = orig.ConsultarLoteRpsEnvio.Prestador.CpfCnpj.Item;
            dest.Prestador.InscricaoMunicipal = orig.ConsultarLoteRpsEnvio.Prestador.InscricaoMunicipal;
            dest.Protocolo = orig.ConsultarLoteRpsEnvio.Protocolo;

            return dest;
        }

        /// <summary>
        /// Converts a deserialized ConsultarLoteRpsResposta by the runtime type of Item, copying
        /// Situacao as is. For a ListaNfse only CompNfse[0] is converted, so further notes in the
        /// list are not carried over.
        /// </summary>
        public nfsetipos.ConsultarLoteRpsResposta ConverteConsultarLoteRpsResposta(ConsultarLoteRpsResposta orig)
        {
            nfsetipos.ConsultarLoteRpsResposta dest = new nfsetipos.ConsultarLoteRpsResposta();
            dest.Situacao = orig.Situacao;

            // Writes the runtime type name of Item to the log, which shows which branch below is
            // taken.
            Log.WriteLine(orig.Item.GetType().Name);

            // This test is a separate if, so after converting a ListaMensagemRetorno the chain
            // below is still evaluated; since Item has a single type, at most one branch matches.
            if (orig.Item.GetType() == typeof(nfse_leopoldina.ListaMensagemRetorno))
            {
                dest.Item = new nfsetipos.ListaMensagemRetorno();
                ConverteListaMensagemRetorno((nfse_leopoldina.ListaMensagemRetorno)orig.Item, (nfsetipos.ListaMensagemRetorno)dest.Item);
            }
            if (orig.Item.GetType() == typeof(nfse_leopoldina.ListaMensagemRetornoLote))
            {
                dest.Item = new nfsetipos.ListaMensagemRetorno();
                ConverteListaMensagemRetornoLote((nfse_leopoldina.ListaMensagemRetornoLote)orig.Item, (nfsetipos.ListaMensagemRetorno)dest.Item);
            }
            else if (orig.Item.GetType() == typeof(nfse_leopoldina.ConsultarLoteRpsRespostaListaNfse))
            {
                dest.Item = new nfsetipos.ConsultarLoteRpsRespostaListaNfse();

                nfsetipos.tcCompNfse[] tc = new nfsetipos.tcCompNfse[1];
                tc[0] = new nfsetipos.tcCompNfse();

                nfse_leopoldina.ConsultarLoteRpsRespostaListaNfse listaNfse = (nfse_leopoldina.ConsultarLoteRpsRespostaListaNfse)orig.Item;

                tc[0].Nfse = new nfsetipos.tcNfse();
                tc[0].Nfse.versao = "2.00";
                tc[0].Nfse.InfNfse = new nfsetipos.tcInfNfse();
                // Reads the first element of the array; an empty CompNfse array throws
                // IndexOutOfRangeException.
                nfse_leopoldina.tcInfNfse nfseOrig = listaNfse.CompNfse[0].Nfse.InfNfse;
                nfsetipos.tcInfNfse nfseDest = tc[0].Nfse.InfNfse;
                
                ConverteNfse(nfseOrig, nfseDest);
                ((nfsetipos.ConsultarLoteRpsRespostaListaNfse)dest.Item).CompNfse = tc;
            }

            return dest;
        }

        /// <summary>
        /// Builds the RPS query from the prestador's identification and the RPS number, series and
        /// type, copied without the padding used when sending lots.
        /// </summary>
        public ConsultarNfseRpsEnvio ConverteConsultarNfseRpsEnvio(nfsetipos.BeltaroConsultarNfseRpsEnvio orig)
        {
            ConsultarNfseRpsEnvio dest = new ConsultarNfseRpsEnvio();

            dest.Prestador = new tcIdentificacaoPrestador();
            dest.Prestador.CpfCnpj = new tcCpfCnpj();
            dest.Prestador.CpfCnpj.ItemElementName = orig.ConsultarNfseRpsEnvio.Prestador.CpfCnpj.ItemElementName == nfsetipos.ItemChoiceType.Cnpj ? ItemChoiceType.Cnpj : ItemChoiceType.Cpf;
            dest.Prestador.CpfCnpj.Item = orig.ConsultarNfseRpsEnvio.Prestador.CpfCnpj.Item;
            dest.Prestador.InscricaoMunicipal = orig.ConsultarNfseRpsEnvio.Prestador.InscricaoMunicipal;

            dest.IdentificacaoRps = new tcIdentificacaoRps();
            dest.IdentificacaoRps.Numero = orig.ConsultarNfseRpsEnvio.IdentificacaoRps.Numero;
            dest.IdentificacaoRps.Serie = orig.ConsultarNfseRpsEnvio.IdentificacaoRps.Serie;
            dest.IdentificacaoRps.Tipo = orig.ConsultarNfseRpsEnvio.IdentificacaoRps.Tipo;

            return dest;
        }

        /// <summary>
        /// Converts a deserialized ConsultarNfseRpsResposta by Item type; unlike the other
        /// converters it sets no versao on the resulting Nfse.
        /// </summary>
        public nfsetipos.ConsultarNfseRpsResposta ConverteConsultarNfseRpsResposta(ConsultarNfseRpsResposta orig)
        {
            nfsetipos.ConsultarNfseRpsResposta dest = new nfsetipos.ConsultarNfseRpsResposta();

            if (orig.Item.GetType() == typeof(nfse_leopoldina.ListaMensagemRetorno))
            {
                dest.Item = new nfsetipos.ListaMensagemRetorno();
                ConverteListaMensagemRetorno((nfse_leopoldina.ListaMensagemRetorno)orig.Item, (nfsetipos.ListaMensagemRetorno)dest.Item);
            }
            if (orig.Item.GetType() == typeof(nfse_leopoldina.tcCompNfse))
            {
                nfsetipos.tcCompNfse dest_Nfse = new nfsetipos.tcCompNfse();
                dest_Nfse.Nfse = new nfsetipos.tcNfse();
                dest_Nfse.Nfse.InfNfse = new nfsetipos.tcInfNfse();

                nfse_leopoldina.tcInfNfse nfseOrig = ((nfse_leopoldina.tcCompNfse)orig.Item).Nfse.InfNfse;
                nfsetipos.tcInfNfse nfseDest = dest_Nfse.Nfse.InfNfse;

                ConverteNfse(nfseOrig, nfseDest);

                dest.Item = dest_Nfse;
            }

            return dest;
        }

        /// <summary>
        /// The integrator's ConsultarNfse request is sent as a range query: initial and final
        /// numbers plus the page, with the prestador's identification.
        /// </summary>
        public ConsultarNfseFaixaEnvio ConverteConsultarNfseEnvio(nfsetipos.BeltaroConsultarNfseEnvio orig)
        {
            ConsultarNfseFaixaEnvio dest = new ConsultarNfseFaixaEnvio();

            dest.Prestador = new tcIdentificacaoPrestador();
            dest.Prestador.CpfCnpj = new tcCpfCnpj();
            dest.Prestador.CpfCnpj.ItemElementName = orig.ConsultarNfseFaixaEnvio.Prestador.CpfCnpj.ItemElementName == nfsetipos.ItemChoiceType.Cnpj ? ItemChoiceType.Cnpj : ItemChoiceType.Cpf;
            dest.Prestador.CpfCnpj.Item = orig.ConsultarNfseFaixaEnvio.Prestador.CpfCnpj.Item;
            dest.Prestador.InscricaoMunicipal = orig.ConsultarNfseFaixaEnvio.Prestador.InscricaoMunicipal;

            dest.Faixa = new ConsultarNfseFaixaEnvioFaixa();
            dest.Faixa.NumeroNfseInicial = orig.ConsultarNfseFaixaEnvio.Faixa.NumeroNfseInicial;
            dest.Faixa.NumeroNfseFinal = orig.ConsultarNfseFaixaEnvio.Faixa.NumeroNfseFinal;
            dest.Pagina = orig.ConsultarNfseFaixaEnvio.Pagina;

            return dest;
        }

        /// <summary>
        /// Same mapping pattern as ConverteConsultarLoteRpsResposta, without Situacao; only the
        /// first CompNfse of the range is converted.
        /// </summary>
        public nfsetipos.ConsultarNfseFaixaResposta ConverteConsultarNfseResposta(ConsultarNfseFaixaResposta orig)
        {
            nfsetipos.ConsultarNfseFaixaResposta dest = new nfsetipos.ConsultarNfseFaixaResposta();

            if (orig.Item.GetType() == typeof(nfse_leopoldina.ListaMensagemRetorno))
            {
                dest.Item = new nfsetipos.ListaMensagemRetorno();
                ConverteListaMensagemRetorno((nfse_leopoldina.ListaMensagemRetorno)orig.Item, (nfsetipos.ListaMensagemRetorno)dest.Item);
            }
            else if (orig.Item.GetType() == typeof(nfse_leopoldina.ConsultarNfseFaixaRespostaListaNfse))
            {
                dest.Item = new nfsetipos.ConsultarNfseFaixaRespostaListaNfse();

                nfsetipos.tcCompNfse[] tc = new nfsetipos.tcCompNfse[1];
                tc[0] = new nfsetipos.tcCompNfse();

                nfse_leopoldina.ConsultarNfseFaixaRespostaListaNfse listaNfse = (nfse_leopoldina.ConsultarNfseFaixaRespostaListaNfse)orig.Item;

                tc[0].Nfse = new nfsetipos.tcNfse();
                tc[0].Nfse.versao = "2.00";
                tc[0].Nfse.InfNfse = new nfsetipos.tcInfNfse();
                nfse_leopoldina.tcInfNfse nfseOrig = listaNfse.CompNfse[0].Nfse.InfNfse;
                nfsetipos.tcInfNfse nfseDest = tc[0].Nfse.InfNfse;

                ConverteNfse(nfseOrig, nfseDest);
                ((nfsetipos.ConsultarNfseFaixaRespostaListaNfse)dest.Item).CompNfse = tc;
            }

            return dest;
        }

        /// <summary>
        /// Builds the cancellation request from the original request field by field.
        /// </summary>
        public CancelarNfseEnvio ConverteCancelarNfseEnvio(nfsetipos.BeltaroCancelarNfseEnvio orig)
        {
            CancelarNfseEnvio dest = new CancelarNfseEnvio();
            dest.Pedido = new tcPedidoCancelamento();

            dest.Pedido.InfPedidoCancelamento = new tcInfPedidoCancelamento();
            dest.Pedido.InfPedidoCancelamento.Id = orig.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.Id;

            dest.Pedido.InfPedidoCancelamento.IdentificacaoNfse = new tcIdentificacaoNfse();

            dest.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CpfCnpj = new tcCpfCnpj();
            dest.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CpfCnpj.ItemElementName = orig.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CpfCnpj.ItemElementName == nfsetipos.ItemChoiceType.Cnpj ? ItemChoiceType.Cnpj : ItemChoiceType.Cpf;
            dest.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CpfCnpj.Item = orig.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CpfCnpj.Item;

            dest.Pedido.InfPedidoCancelamento.IdentificacaoNfse.InscricaoMunicipal = orig.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.IdentificacaoNfse.InscricaoMunicipal;
            dest.Pedido.InfPedidoCancelamento.IdentificacaoNfse.Numero = orig.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.IdentificacaoNfse.Numero;
            dest.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CodigoMunicipio = orig.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CodigoMunicipio;
            dest.Pedido.InfPedidoCancelamento.CodigoCancelamento = orig.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.CodigoCancelamento;
            // Forced to true so XmlSerializer always writes CodigoCancelamento, even when the
            // value is the enum's default.
            dest.Pedido.InfPedidoCancelamento.CodigoCancelamentoSpecified = true;

            return dest;
        }

        public nfsetipos.CancelarNfseResposta ConverteCancelarNfseResposta(CancelarNfseResposta orig)
        {
            nfsetipos.CancelarNfseResposta dest = new nfsetipos.CancelarNfseResposta();

            return dest;
        }

        /// <summary>
        /// Fills dest only when there is at least one message; otherwise dest.MensagemRetorno stays
        /// as it was.
        /// </summary>
        private void ConverteListaMensagemRetorno(nfse_leopoldina.ListaMensagemRetorno orig, nfsetipos.ListaMensagemRetorno dest)
        {
            if (orig.MensagemRetorno == null || orig.MensagemRetorno.Length == 0)
                return;

            dest.MensagemRetorno = new nfsetipos.tcMensagemRetorno[orig.MensagemRetorno.Length];
            for (int i = 0; i < orig.MensagemRetorno.Length; i++)
            {
                dest.MensagemRetorno[i] = new nfsetipos.tcMensagemRetorno();
                dest.MensagemRetorno[i].Codigo = orig.MensagemRetorno[i].Codigo;
                // A message with a code but empty text gets its text from the code minus its first
                // four characters: a Codigo of "ABCD rest" gives the Mensagem " rest". The code
                // must then be at least four characters long, or Substring throws
                // ArgumentOutOfRangeException.
                if (orig.MensagemRetorno[i].Codigo != "" && orig.MensagemRetorno[i].Mensagem == "")
                {
                    dest.MensagemRetorno[i].Mensagem = orig.MensagemRetorno[i].Codigo.Substring(4);
                }
                else
                {
                    dest.MensagemRetorno[i].Mensagem = orig.MensagemRetorno[i].Mensagem;
                }
                dest.MensagemRetorno[i].Correcao = orig.MensagemRetorno[i].Correcao;
            }
        }

        private void ConverteListaMensagemRetornoLote(nfse_leopoldina.ListaMensagemRetornoLote orig, nfsetipos.ListaMensagemRetorno dest)
        {
            if (orig.MensagemRetorno == null || orig.MensagemRetorno.Length == 0)
                return;

            // Lot messages carry only Codigo and Mensagem; Correcao is left null.
            dest.MensagemRetorno = new nfsetipos.tcMensagemRetorno[orig.MensagemRetorno.Length];
            for (int i = 0; i < orig.MensagemRetorno.Length; i++)
            {
                dest.MensagemRetorno[i] = new nfsetipos.tcMensagemRetorno();
                dest.MensagemRetorno[i].Codigo = orig.MensagemRetorno[i].Codigo;
                dest.MensagemRetorno[i].Mensagem = orig.MensagemRetorno[i].Mensagem;
            }
        }


        /// <summary>
        /// Copies the note header (number, verification code, issue date, substituted note) and the
        /// RPS part of the declaration. Service values, prestador and tomador are not copied, and
        /// nfseDest.DeclaracaoPrestacaoServico is always replaced with new objects.
        /// </summary>
        private void ConverteNfse(nfse_leopoldina.tcInfNfse nfseOrig, nfsetipos.tcInfNfse nfseDest)
        {
            nfseDest.Numero = nfseOrig.Numero;
            nfseDest.CodigoVerificacao = nfseOrig.CodigoVerificacao;
            nfseDest.DataEmissao = nfseOrig.DataEmissao;
            nfseDest.NfseSubstituida = nfseOrig.NfseSubstituida;

            nfseDest.DeclaracaoPrestacaoServico = new nfsetipos.tcDeclaracaoPrestacaoServico();
            nfseDest.DeclaracaoPrestacaoServico.InfDeclaracaoPrestacaoServico = new nfsetipos.tcInfDeclaracaoPrestacaoServico();

            // origInf is the service's own tcInfDeclaracaoPrestacaoServico, reached through the
            // unqualified name from the nfse_leopoldina namespace.
            tcInfDeclaracaoPrestacaoServico origInf = nfseOrig.DeclaracaoPrestacaoServico.InfDeclaracaoPrestacaoServico;
            nfsetipos.tcInfDeclaracaoPrestacaoServico destInf = nfseDest.DeclaracaoPrestacaoServico.InfDeclaracaoPrestacaoServico;

            destInf.Rps = new nfsetipos.tcInfRps();
            destInf.Rps.IdentificacaoRps = new nfsetipos.tcIdentificacaoRps();
            destInf.Rps.IdentificacaoRps.Numero = origInf.Rps.IdentificacaoRps.Numero;
            destInf.Rps.IdentificacaoRps.Serie = origInf.Rps.IdentificacaoRps.Serie;
            destInf.Rps.IdentificacaoRps.Tipo = origInf.Rps.IdentificacaoRps.Tipo;
            destInf.Rps.DataEmissao = origInf.Rps.DataEmissao;
            destInf.Rps.Status = origInf.Rps.Status;

            destInf.Competencia = origInf.Competencia;
            destInf.OptanteSimplesNacional = origInf.OptanteSimplesNacional;
            destInf.IncentivoFiscal = origInf.IncentivoFiscal;
        }

        private string VerificaCredenciais(string operacao, nfsetipos.tcCredenciais credenciais)
        {
            if (credenciais == null ||
                credenciais.Usuario == null || credenciais.Usuario.Trim().Length == 0 ||
                credenciais.Senha == null || credenciais.Senha.Trim().Length == 0)
                return "<" + operacao + "Resposta><ListaMensagemRetorno><MensagemRetorno><Codigo>E99</Codigo><Mensagem>Credenciais nao informadas</Mensagem><Correcao>Informe credenciais: usuario/senha</Correcao></MensagemRetorno></ListaMensagemRetorno></" + operacao + "Resposta>";

            return null;
        }

        private string Transmite(string url, X509Certificate2 certificado, string operacao, string soap)
        {
            System.Net.HttpWebRequest request;
            request = (HttpWebRequest)WebRequest.Create(url);
            request.Method = "POST";
            request.ContentType = "text/xml; charset=utf-8";
            string action = "urn:uWebServiceIssDigitalIntf-IuWebServiceIssDigital#" + operacao;
            request.Headers.Add("SOAPAction", action);
            UTF8Encoding encoding = new UTF8Encoding();
            Byte[] bytes = encoding.GetBytes(soap);
            request.ContentLength = bytes.Length;
            System.IO.Stream requestStream = request.GetRequestStream();
            requestStream.Write(bytes, 0, bytes.Length);
            requestStream.Close();

            //Resposta do portal WS do Municipio
            System.Net.WebResponse response = request.GetResponse();
            System.IO.StreamReader sr = new System.IO.StreamReader(response.GetResponseStream());
            string retorno = sr.ReadToEnd();
            sr.Close();

            return retorno;
        }

        /// <summary>
        /// Rebuilds a raw lot-query reply as ConsultarLoteRpsResposta text. The presence of any
        /// Numero element is the success signal (Situacao 4 with one CompNfse); otherwise the
        /// messages are listed with Situacao 3, and any exception gives Situacao 1 with a fixed E99
        /// message.
        /// </summary>
        public string ConverteConsultarLoteRpsRespostaOrig(string respPref, nfsetipos.BeltaroConsultarLoteRpsEnvio envio)
        {
            string resposta = "";

            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                XmlNodeList xNLNumero = null;

                try
                {
                    doc.LoadXml(respPref);
                }
                catch
                {
                    // The retry only helps replies that become parseable with a declaration in
                    // front; if this second load fails too, the outer catch produces the Situacao
                    // 1 answer.
                    respPref = "<?xml version=\"1.0\"?>" + respPref;
                    doc.LoadXml(respPref);
                }

                // Numero matches in any namespace and anywhere in the document, so a RPS or lot
                // number alone is enough to take the success branch.
                xNLNumero = doc.GetElementsByTagName("Numero", "*");

                //Remonta a resposta para que ela facil
                if (xNLNumero != null && xNLNumero.Count > 0)
                {
                    // The prestador's CpfCnpj from the request selects the note-number setting in
                    // integrador_nfse.xml.
                    string compnfse = MontaCompNfse(respPref, envio.ConsultarLoteRpsEnvio.Prestador.CpfCnpj.Item);
                    resposta = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><ConsultarLoteRpsResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><Situacao>4</Situacao><ListaNfse>" +
                                compnfse + "</ListaNfse></ConsultarLoteRpsResposta>";
                }
                else
                {
                    XmlNodeList xNLMsgRet = doc.GetElementsByTagName("MensagemRetorno", "*");
                    string mensagens = "";

                    foreach (XmlNode node in xNLMsgRet)
                    {
                        // Each message needs at least two children, read as Codigo and Mensagem;
                        // Correcao is always written empty.
                        mensagens += "<MensagemRetorno><Codigo>" + System.Security.SecurityElement.Escape(node.ChildNodes.Item(0).InnerText) + "</Codigo><Mensagem>" + System.Security.SecurityElement.Escape(node.ChildNodes.Item(1).InnerText) + "</Mensagem><Correcao></Correcao></MensagemRetorno>";
                    }

                    resposta = "<ConsultarLoteRpsResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><Situacao>3</Situacao><ListaMensagemRetorno>" + mensagens + "</ListaMensagemRetorno></ConsultarLoteRpsResposta>";
                }
            }
            catch (Exception e)
            {
                Log.WriteLine("Nota com erro 2(catch): " + e.Message);
                resposta = "<ConsultarLoteRpsResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><Situacao>1</Situacao><ListaMensagemRetorno><MensagemRetorno><Codigo>E99</Codigo><Mensagem>Erro de exceção no plugin_leopoldina_cabofrio</Mensagem><Correcao>Verficiar Log do integrador para identificar erro.</Correcao></MensagemRetorno></ListaMensagemRetorno></ConsultarLoteRpsResposta>";
            }

            return resposta;
        }

        /// <summary>
        /// Produces one CompNfse fragment from a raw reply by reading the first occurrence of each
        /// element, not by walking the note's structure. The reply must contain IdentificacaoRps
        /// with at least three children, DataEmissao, Numero and CodigoVerificacao, or an exception
        /// is thrown. Status, IncentivoFiscal and Competencia are not taken from the reply.
        /// </summary>
        public static string MontaCompNfse(string respPrefeitura, string cnpj)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(respPrefeitura);
            // GetElementsByTagName returns elements in document order, so the first Numero must be
            // the note's own number, placed before the RPS Numero inside IdentificacaoRps.
            XmlNodeList xNLNumero = doc.GetElementsByTagName("Numero", "*");
            XmlNodeList xNLCodigoVerificacao = doc.GetElementsByTagName("CodigoVerificacao", "*");
            // Without the "*" argument these two lookups match on the qualified name, so only
            // unprefixed IdentificacaoRps and DataEmissao elements are found; prefixed ones give
            // an empty list and the indexing below throws.
            XmlNodeList xNLIdentificacaoRps = doc.GetElementsByTagName("IdentificacaoRps");
            XmlNodeList xNLDataEmissao = doc.GetElementsByTagName("DataEmissao");
            XmlNodeList xNLOptanteSimplesNacional = doc.GetElementsByTagName("OptanteSimplesNacional", "*");
            XmlNodeList xNLNfseSubst = doc.GetElementsByTagName("NfseSubstituida", "*");

            // The RPS number, series and type are taken by child position, not by name: children
            // 0, 1 and 2 of the first IdentificacaoRps.
            string numeroRps = xNLIdentificacaoRps[0].ChildNodes[0].InnerText;
            string serieRps = xNLIdentificacaoRps[0].ChildNodes[1].InnerText;
            string tipoRps = xNLIdentificacaoRps[0].ChildNodes[2].InnerText;
            string dataEmissao = xNLDataEmissao[0].InnerText;
            String numNota = "";
            // When the parameter for this CNPJ is "s" the city's number is used as it is;
            // otherwise it goes through retornaNumeroNfse.
            bool numNotaCidade = CarregaParamNumeroNotaPrefeitura(cnpj);
            if (!numNotaCidade)
            {
                numNota = retornaNumeroNfse(xNLNumero[0].InnerText);
            }
            else
                numNota = xNLNumero[0].InnerText;

            String incentFiscal = "2";

            // A value of fewer than 12 characters is treated as a date alone: a ten-character
            // yyyy-MM-dd value gets "T00:00:00" appended so the output always has a time part.
            if (dataEmissao.Length < 12)
                dataEmissao += "T00:00:00";

            // The values are concatenated without escaping, so they appear in the fragment exactly
            // as their InnerText.
            string resposta = "<CompNfse><Nfse><InfNfse><Numero>" + numNota +
                                              "</Numero><CodigoVerificacao>" + xNLCodigoVerificacao[0].InnerText +
                                              "</CodigoVerificacao><DataEmissao>" + dataEmissao + "</DataEmissao>";

            if (xNLNfseSubst != null && xNLNfseSubst.Count > 0)
            {
                resposta += "<NfseSubstituida>" + xNLNfseSubst[0].InnerText + "</NfseSubstituida>";
            }

            // The RPS status is always written as 1, and the issue date also serves as
            // Competencia.
            resposta = resposta + "<DeclaracaoPrestacaoServico><InfDeclaracaoPrestacaoServico><Rps>" +
                    "<IdentificacaoRps><Numero>" + numeroRps + "</Numero><Serie>" + serieRps + "</Serie><Tipo>" + tipoRps + "</Tipo></IdentificacaoRps><DataEmissao>" +
                    dataEmissao + "</DataEmissao> <Status>1</Status></Rps><Competencia>" + dataEmissao + "</Competencia>";

            // OptanteSimplesNacional is copied only when the reply has one; IncentivoFiscal is
            // always "2".
            if (xNLOptanteSimplesNacional != null && xNLOptanteSimplesNacional.Count > 0)
                resposta = resposta + "<OptanteSimplesNacional>" + xNLOptanteSimplesNacional[0].InnerText + "</OptanteSimplesNacional>";
            resposta = resposta + "<IncentivoFiscal>" + incentFiscal + "</IncentivoFiscal>";

            resposta += "</InfDeclaracaoPrestacaoServico></DeclaracaoPrestacaoServico></InfNfse></Nfse></CompNfse>";

            return resposta;
        }

        /// <summary>
        /// Rebuilds a raw range-query reply, with the same Numero test, retry with a declaration
        /// and two-child message format as ConverteConsultarLoteRpsRespostaOrig, but without a
        /// Situacao element and with the exception text placed in Correcao.
        /// </summary>
        public string ConverteConsultarNfseFaixaRespostaOrig(string respostaWS, nfsetipos.BeltaroConsultarNfseEnvio envio)
        {
            string resposta = "";
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                XmlNodeList xNLNumero = null;

                try 
                { 
                    doc.LoadXml(respostaWS); 
                }
                catch (Exception e) 
                {
                    Log.WriteLine("ERRO ConverteConsultarNfseFaixaRespostaOrig: " + e.Message);
                    respostaWS = "<?xml version=\"1.0\"?>" + respostaWS;
                    doc.LoadXml(respostaWS);
                }

                xNLNumero = doc.GetElementsByTagName("Numero", "*");
                //Remonta a resposta para que ela facil
                if (xNLNumero != null && xNLNumero.Count > 0)
                {
                    // Unlike BeltaroConsultarNfse, the CompNfse fragment goes directly under the
                    // root without a ListaNfse wrapper.
                    resposta = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><ConsultarNfseFaixaResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\">" +
                            MontaCompNfse(respostaWS, envio.ConsultarNfseFaixaEnvio.Prestador.CpfCnpj.Item) + "</ConsultarNfseFaixaResposta>";
                }
                else
                {
                    XmlNodeList xNLMsgRet = doc.GetElementsByTagName("MensagemRetorno", "*");
                    string mensagens = "";
                    foreach (XmlNode node in xNLMsgRet)
                    {
                        mensagens += "<MensagemRetorno><Codigo>" + System.Security.SecurityElement.Escape(node.ChildNodes.Item(0).InnerText) + "</Codigo><Mensagem>" + System.Security.SecurityElement.Escape(node.ChildNodes.Item(1).InnerText) + "</Mensagem><Correcao></Correcao></MensagemRetorno>";
                    }

                    resposta = "<ConsultarNfseFaixaResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><ListaMensagemRetorno>" + mensagens + "</ListaMensagemRetorno></ConsultarNfseFaixaResposta>";
                }
            }
            catch (Exception ex)
            {
                Log.WriteLine("Nota com erro 2: catch");
                resposta = "<ConsultarNfseFaixaResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><ListaMensagemRetorno><MensagemRetorno><Codigo>E99</Codigo><Mensagem>Erro de exceção no plugin_leopoldina_cabofrio</Mensagem><Correcao>" + ex.Message + "</Correcao></MensagemRetorno></ListaMensagemRetorno></ConsultarNfseFaixaResposta>";
            }

            return resposta;
        }

        private string LetraAmbiente(string psAmbiente)
        {
            return (psAmbiente == "h" ? "T" : "P");
        }

        /// <summary>
        /// Rebuilds a raw cancellation reply. Any Numero element counts as confirmation and yields
        /// a RetCancelamento built from the request; otherwise the messages are listed, and any
        /// exception yields a fixed E99 message without the exception text.
        /// </summary>
        public string ConverteCancelarNfseRespostaOrig(string respPref, nfsetipos.BeltaroCancelarNfseEnvio envio)
        {
            string resposta = "";

            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                XmlNodeList xNLNfseCanc = null;

                doc.LoadXml(respPref);
                // Numero is searched in any namespace, so an echoed request number in the reply is
                // enough to take the confirmation branch.
                xNLNfseCanc = doc.GetElementsByTagName("Numero", "*");

                //Remonta a resposta para que ela facil
                if (xNLNfseCanc != null && xNLNfseCanc.Count > 0)
                {
                    // The confirmation content comes from MontaRetCancelamento, which uses the
                    // request data and the local clock, not values from the reply.
                    resposta = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><CancelarNfseResposta xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns=\"http://www.abrasf.org.br/nfse.xsd\">" +
                               MontaRetCancelamento(respPref, envio) + "</CancelarNfseResposta>";
                }
                else
                {
                    XmlNodeList xNLMsgRet = doc.GetElementsByTagName("MensagemRetorno", "*");
                    respPref = "";
                    foreach (XmlNode node in xNLMsgRet)
                    {
                        // As in BeltaroConsultarNfseRps, up to three children are read by position
                        // and missing ones become empty strings.
                        string codigo = node.ChildNodes.Item(0) != null ? System.Security.SecurityElement.Escape(node.ChildNodes.Item(0).InnerText) : "";
                        string mensagem = node.ChildNodes.Item(1) != null ? System.Security.SecurityElement.Escape(node.ChildNodes.Item(1).InnerText) : "";
                        string correcao = node.ChildNodes.Item(2) != null ? System.Security.SecurityElement.Escape(node.ChildNodes.Item(2).InnerText) : "";

                        respPref += "<MensagemRetorno><Codigo>" + codigo + "</Codigo><Mensagem>" + mensagem + "</Mensagem><Correcao>" + correcao + "</Correcao></MensagemRetorno>";
                    }
                    resposta = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><CancelarNfseResposta xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><ListaMensagemRetorno>" + respPref +
                    "</ListaMensagemRetorno></CancelarNfseResposta>";
                }
            }
            catch
            {
                Log.WriteLine("Nota com erro 2: catch");
                resposta = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><CancelarNfseResposta xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><ListaMensagemRetorno><MensagemRetorno><Codigo>E99</Codigo><Mensagem>Erro de exceção no plugin_rpptecnologiaws</Mensagem><Correcao>Verficiar Log do integrador para identificar erro.</Correcao></MensagemRetorno></ListaMensagemRetorno></CancelarNfseResposta>";
            }
            return resposta;
        }

        /// <summary>
        /// Builds a confirmation fragment entirely from the cancellation request plus the current
        /// local time. The document is always written in a Cnpj element even when the request held
        /// a CPF, and CodigoCancelamento is always 2 regardless of the code requested.
        /// </summary>
        public static string MontaRetCancelamento(string respPrefeitura, nfsetipos.BeltaroCancelarNfseEnvio envio)
        {
            string numNfse = envio.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.IdentificacaoNfse.Numero;
            string cnpj = envio.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CpfCnpj.Item;
            // Local time with no offset, in the xsd dateTime layout yyyy-MM-ddTHH:mm:ss.
            string dataHora = DateTime.Now.ToString("yyyy-MM-ddTHH:mm:ss");
            String numNota = "";

            // As in MontaCompNfse, the city's number is kept when the parameter is "s" and
            // normalised otherwise.
            if (!CarregaParamNumeroNotaPrefeitura(cnpj))
            {
                numNota = retornaNumeroNfse(numNfse);
            }
            else
                numNota = numNfse;

            // The request values are concatenated without escaping; CodigoMunicipio is written
            // with its default ToString.
            string canc = "<RetCancelamento><NfseCancelamento versao=\"2.01\"><Confirmacao><Pedido>" +
            "<InfPedidoCancelamento><IdentificacaoNfse><Numero>" + numNota + "</Numero><CpfCnpj><Cnpj>" + cnpj +
            "</Cnpj></CpfCnpj><InscricaoMunicipal>" + envio.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.IdentificacaoNfse.InscricaoMunicipal + "</InscricaoMunicipal>" +
            "<CodigoMunicipio>" + envio.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CodigoMunicipio.ToString() + "</CodigoMunicipio></IdentificacaoNfse><CodigoCancelamento>2</CodigoCancelamento></InfPedidoCancelamento></Pedido>" +
            "<DataHora>" + dataHora + "</DataHora></Confirmacao></NfseCancelamento></RetCancelamento>";

            return canc;
        }

        /// <summary>
        /// Reads integrador_nfse.xml from the process's current directory on each call and returns
        /// true only when the entry for this CNPJ has a numeroNotaPrefeitura child whose text is
        /// exactly "s". A missing file or a malformed document throws to the caller.
        /// </summary>
        public static bool CarregaParamNumeroNotaPrefeitura(string cnpj)
        {
            XmlDocument doc = new XmlDocument(); 
            doc.Load("integrador_nfse.xml"); 
            // The second top-level node is taken as the container of the company entries, which
            // assumes the file starts with an XML declaration or another node before the root
            // element.
            XmlNode pm = doc.FirstChild.NextSibling; 
            string retorno = "";
            foreach (XmlNode node in pm)
            {
                // The first child of each entry must hold the CNPJ; the comparison is exact and
                // case-sensitive, with no trimming.
                XmlNode xNodeCnpj = node.FirstChild;
                if (xNodeCnpj.InnerText.Equals(cnpj))
                {
                    xNodeCnpj = xNodeCnpj.NextSibling;
                    if(xNodeCnpj != null)
                        do
                        {
                            // Later siblings are scanned by local name, so the setting can appear
                            // in any position after the CNPJ; if several entries or elements
                            // match, the last value read wins.
                            if (xNodeCnpj.LocalName.Equals("numeroNotaPrefeitura"))
                                retorno = xNodeCnpj.InnerText;

                            xNodeCnpj = xNodeCnpj.NextSibling;
                        }
                        while (xNodeCnpj != null);
                }
            }
            // Any value other than a lowercase "s", including an empty or missing setting, gives
            // false.
            return retorno.Equals("s");
        }

        /// <summary>
        /// Normalises a note number to plain digits. Values longer than 11 characters after
        /// trimming lose their first four characters and leading zeros: "202100000123" becomes
        /// "00000123" and then "123". The rest is parsed as int; if that fails, the first character
        /// is dropped and the remainder parsed, so "A123" gives "123". An empty string gives "0".
        /// </summary>
        public static string retornaNumeroNfse(string numeroNfse)
        {
            int numeroDesconsiderado = 0;

            if (numeroNfse.Trim().Length > 11)
            {
                // Substring is applied to the untrimmed value, so leading spaces count toward the
                // four characters removed.
                numeroNfse = Int64.Parse(numeroNfse.Substring(4)).ToString();
            }

            if (numeroNfse != null && numeroNfse != "")
            {
                try
                {
                    numeroDesconsiderado = int.Parse(numeroNfse);
                }
                catch
                {
                    // A second failure here is not caught and propagates to the caller, such as
                    // MontaCompNfse.
                    numeroDesconsiderado = int.Parse(numeroNfse.Substring(1));
                }
            }

            return numeroDesconsiderado.ToString();
        }

    }
}
