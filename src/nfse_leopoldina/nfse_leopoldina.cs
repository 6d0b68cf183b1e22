/*
 * Defines the request and response messages of an XML web service as classes bound by
 * XmlSerializer. Each *Envio class is a root element the caller fills and serializes as a request,
 * and each *Resposta class is the root a reply is deserialized into. Public fields map to child
 * elements in declaration order, and XmlAttribute marks the few that become attributes. Every type
 * uses one schema namespace, except the Signature elements, which go in the W3C XML Signature
 * namespace. Replies that can hold one of several outcomes expose a single object Item whose
 * runtime type, or a separate selector, decides the element name, so callers must type-test Item
 * after reading.
 */
namespace nfse_leopoldina {
    using System.Xml.Serialization;

    /// <summary>
    /// Root of a lot-submission request. IsNullable=false on XmlRoot means the root element is
    /// never written with an xsi:nil marker.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd", IsNullable=false)]
    public class EnviarLoteRpsEnvio {
        
        /// <summary>
        /// XmlSerializer writes fields in declaration order, so LoteRps comes out before Signature;
        /// swapping the two fields would swap the elements.
        /// </summary>
        public tcLoteRps LoteRps;
        
        /// <summary>
        /// Overrides the class namespace for this one element only. A null Signature is left out of
        /// the output rather than written empty.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.w3.org/2000/09/xmldsig#")]
        public SignatureType Signature;
    }
    
    /// <summary>
    /// Lot body shared by EnviarLoteRpsEnvio and EnviarLoteRpsSincronoEnvio, so a change here
    /// alters both requests.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    public class tcLoteRps {
        
        /// <summary>
        /// XmlSerializer maps XSD integer types such as nonNegativeInteger onto string, so the
        /// digits are written as given and no numeric type's range limits them.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string NumeroLote;
        
        public tcCpfCnpj CpfCnpj;
        
        public string InscricaoMunicipal;
        
        /// <summary>
        /// Nothing here derives this count from ListaRps, so the caller must keep them equal, e.g.
        /// set 3 when ListaRps holds three entries.
        /// </summary>
        public int QuantidadeRps;
        
        /// <summary>
        /// Produces a ListaRps wrapper with one Rps child per entry; IsNullable=false keeps entries
        /// from being written as nil elements. A null array omits the wrapper, an empty array
        /// writes an empty one.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("Rps", IsNullable=false)]
        public tcDeclaracaoPrestacaoServico[] ListaRps;
        
        /// <summary>
        /// Written as an attribute of the lot element, not a child; a null Id leaves the attribute
        /// out.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Id;
        
        /// <summary>
        /// The token type expects a value with no leading, trailing or repeated whitespace.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="token")]
        public string versao;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd", IsNullable=false)]
    public class EnviarLoteRpsResposta {
        
        /// <summary>
        /// Choice among four elements. NumeroLote and Protocolo are both strings, so the runtime
        /// type cannot tell them apart and XmlChoiceIdentifier reads ItemElementName instead.
        /// Example: Item = "123" with ItemElementName = Protocolo writes a Protocolo element
        /// holding 123; the same string with NumeroLote writes NumeroLote. A DateTime Item has to
        /// be paired with DataRecebimento and an array with ListaMensagemRetorno.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("DataRecebimento", typeof(System.DateTime))]
        [System.Xml.Serialization.XmlElementAttribute("ListaMensagemRetorno", typeof(tcMensagemRetorno[]))]
        [System.Xml.Serialization.XmlElementAttribute("NumeroLote", typeof(string), DataType="nonNegativeInteger")]
        [System.Xml.Serialization.XmlElementAttribute("Protocolo", typeof(string))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public object Item;
        
        /// <summary>
        /// XmlIgnore keeps this selector out of the XML. When reading, the serializer sets it to
        /// the element actually found, so check it before casting Item.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemChoiceType2 ItemElementName;
    }
    
    /// <summary>
    /// Member names must match the element names listed on EnviarLoteRpsResposta.Item, because the
    /// serializer pairs them by name; renaming a member breaks that mapping. IncludeInSchema=false
    /// leaves the enum out of any schema exported from these types.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd", IncludeInSchema=false)]
    public enum ItemChoiceType2 {
        
        DataRecebimento,
        
        ListaMensagemRetorno,
        
        NumeroLote,
        
        Protocolo,
    }
    
    /// <summary>
    /// Same fields as EnviarLoteRpsEnvio under a different root element, so which class is
    /// serialized decides which operation the XML requests.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd", IsNullable=false)]
    public class EnviarLoteRpsSincronoEnvio {
        
        public tcLoteRps LoteRps;
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.w3.org/2000/09/xmldsig#")]
        public SignatureType Signature;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd", IsNullable=false)]
    public class EnviarLoteRpsSincronoResposta {
        
        /// <summary>
        /// NumeroLote and Protocolo are separate fields here, unlike the asynchronous reply where
        /// only one of them can occupy Item.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string NumeroLote;
        
        /// <summary>
        /// DateTime is a value type and cannot be null, so whether the element is present is
        /// tracked by DataRecebimentoSpecified.
        /// </summary>
        public System.DateTime DataRecebimento;
        
        /// <summary>
        /// XmlSerializer's Specified pattern: when false, DataRecebimento is not written; when
        /// reading, it becomes true only if the element was present. If it is still false after a
        /// read, DataRecebimento holds default(DateTime), not a value from the reply.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DataRecebimentoSpecified;
        
        public string Protocolo;
        
        /// <summary>
        /// The three choices have distinct types, so the runtime type of Item alone picks the
        /// element and no selector is needed. A null Item writes none of them, and an object of any
        /// other type makes serialization throw.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ListaMensagemRetornoLote", typeof(ListaMensagemRetornoLote))]
        [System.Xml.Serialization.XmlElementAttribute("ListaMensagemRetorno", typeof(ListaMensagemRetorno))]
        [System.Xml.Serialization.XmlElementAttribute("ListaNfse", typeof(EnviarLoteRpsSincronoRespostaListaNfse))]
        public object Item;
    }
    
    /// <summary>
    /// Holds a single CompNfse, unlike ConsultarLoteRpsRespostaListaNfse, which repeats it.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    public class EnviarLoteRpsSincronoRespostaListaNfse {
        
        public tcCompNfse CompNfse;
        
        /// <summary>
        /// Wrapper ListaMensagemAlertaRetorno with one MensagemRetorno child per entry; a null
        /// array omits the wrapper.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("MensagemRetorno", IsNullable=false)]
        public tcMensagemRetorno[] ListaMensagemAlertaRetorno;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd", IsNullable=false)]
    public class GerarNfseEnvio {
        
        public tcDeclaracaoPrestacaoServico Rps;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd", IsNullable=false)]
    public class GerarNfseResposta {
        
        /// <summary>
        /// Chosen by runtime type: a tcMensagemRetorno[] writes ListaMensagemRetorno, a
        /// GerarNfseRespostaListaNfse writes ListaNfse. After reading, test Item with is or as
        /// against these two types.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ListaMensagemRetorno", typeof(tcMensagemRetorno[]))]
        [System.Xml.Serialization.XmlElementAttribute("ListaNfse", typeof(GerarNfseRespostaListaNfse))]
        public object Item;
    }
    
    /// <summary>
    /// Same shape as EnviarLoteRpsSincronoRespostaListaNfse but a separate type, so an instance of
    /// one cannot be assigned where the other reply expects its own.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    public class GerarNfseRespostaListaNfse {
        
        public tcCompNfse CompNfse;
        
        [System.Xml.Serialization.XmlArrayItemAttribute("MensagemRetorno", IsNullable=false)]
        public tcMensagemRetorno[] ListaMensagemAlertaRetorno;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd", IsNullable=false)]
    public class CancelarNfseEnvio {
        
        public tcPedidoCancelamento Pedido;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd", IsNullable=false)]
    public class CancelarNfseResposta {
        
        /// <summary>
        /// Item is either the message array or a tcRetCancelamento, which in turn wraps the
        /// cancellation record.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ListaMensagemRetorno", typeof(tcMensagemRetorno[]))]
        [System.Xml.Serialization.XmlElementAttribute("RetCancelamento", typeof(tcRetCancelamento))]
        public object Item;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    public class tcRetCancelamento {
        
        public tcCancelamentoNfse NfseCancelamento;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd", IsNullable=false)]
    public class SubstituirNfseEnvio {
        
        public SubstituirNfseEnvioSubstituicaoNfse SubstituicaoNfse;
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.w3.org/2000/09/xmldsig#")]
        public SignatureType Signature;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    public class SubstituirNfseEnvioSubstituicaoNfse {
        
        /// <summary>
        /// Declared before Rps, so the cancellation request is written first inside
        /// SubstituicaoNfse.
        /// </summary>
        public tcPedidoCancelamento Pedido;
        
        public tcDeclaracaoPrestacaoServico Rps;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Id;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd", IsNullable=false)]
    public class SubstituirNfseResposta {
        
        /// <summary>
        /// Either the message array or a RetSubstituicao element, chosen by the runtime type of
        /// Item.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ListaMensagemRetorno", typeof(tcMensagemRetorno[]))]
        [System.Xml.Serialization.XmlElementAttribute("RetSubstituicao", typeof(SubstituirNfseRespostaRetSubstituicao))]
        public object Item;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    public class SubstituirNfseRespostaRetSubstituicao {
        
        public SubstituirNfseRespostaRetSubstituicaoNfseSubstituida NfseSubstituida;
        
        public SubstituirNfseRespostaRetSubstituicaoNfseSubstituidora NfseSubstituidora;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    public class SubstituirNfseRespostaRetSubstituicaoNfseSubstituida {
        
        public tcCompNfse CompNfse;
        
        [System.Xml.Serialization.XmlArrayItemAttribute("MensagemRetorno", IsNullable=false)]
        public tcMensagemRetorno[] ListaMensagemAlertaRetorno;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    public class SubstituirNfseRespostaRetSubstituicaoNfseSubstituidora {
        
        public tcCompNfse CompNfse;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd", IsNullable=false)]
    public class ConsultarLoteRpsEnvio {
        
        /// <summary>
        /// Declared before Protocolo, so the provider identification is written first.
        /// </summary>
        public tcIdentificacaoPrestador Prestador;
        
        public string Protocolo;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd", IsNullable=false)]
    public class ConsultarLoteRpsResposta {
        
        /// <summary>
        /// sbyte limits this status to -128 through 127; a reply value outside that range makes
        /// deserialization fail.
        /// </summary>
        public sbyte Situacao;
        
        /// <summary>
        /// The element name ListaMensagemRetornoLote maps to tcMensagemRetornoLote[] here, whereas
        /// the synchronous reply maps the same name to a ListaMensagemRetornoLote class, so code
        /// handling both replies must test for different types.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("ListaMensagemRetorno", typeof(tcMensagemRetorno[]))]
        [System.Xml.Serialization.XmlElementAttribute("ListaMensagemRetornoLote", typeof(tcMensagemRetornoLote[]))]
        [System.Xml.Serialization.XmlElementAttribute("ListaNfse", typeof(ConsultarLoteRpsRespostaListaNfse))]
        public object Item;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    public class ConsultarLoteRpsRespostaListaNfse {
        
        /// <summary>
        /// XmlElement on an array flattens it: each entry becomes a sibling CompNfse element with
        /// no wrapper, unlike ListaMensagemAlertaRetorno below.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("CompNfse")]
        public tcCompNfse[] CompNfse;
        
        [System.Xml.Serialization.XmlArrayItemAttribute("MensagemRetorno", IsNullable=false)]
        public tcMensagemRetorno[] ListaMensagemAlertaRetorno;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd", IsNullable=false)]
    public class ConsultarNfseRpsEnvio {
        
        /// <summary>
        /// Field order sets element order: IdentificacaoRps, then Prestador.
        /// </summary>
        public tcIdentificacaoRps IdentificacaoRps;
        
        public tcIdentificacaoPrestador Prestador;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd", IsNullable=false)]
    public class ConsultarNfseRpsResposta {
        
        /// <summary>
        /// Either one CompNfse element or the message list, chosen by runtime type.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("CompNfse", typeof(tcCompNfse))]
        [System.Xml.Serialization.XmlElementAttribute("ListaMensagemRetorno", typeof(tcMensagemRetorno[]))]
        public object Item;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd", IsNullable=false)]
    public class ConsultarNfseServicoPrestadoEnvio {
        
        public tcIdentificacaoPrestador Prestador;
        
        /// <summary>
        /// A null string is omitted, so the number is optional in the output.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string NumeroNfse;
        
        /// <summary>
        /// PeriodoCompetencia and PeriodoEmissao have identical fields but are distinct classes;
        /// the class of the assigned object decides which element is written, and because there is
        /// one Item at most one period appears.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("PeriodoCompetencia", typeof(ConsultarNfseServicoPrestadoEnvioPeriodoCompetencia))]
        [System.Xml.Serialization.XmlElementAttribute("PeriodoEmissao", typeof(ConsultarNfseServicoPrestadoEnvioPeriodoEmissao))]
        public object Item;
        
        public tcIdentificacaoTomador Tomador;
        
        public tcIdentificacaoIntermediario Intermediario;
        
        /// <summary>
        /// Requested page as a nonNegativeInteger string; null leaves it out.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string Pagina;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    public class ConsultarNfseServicoPrestadoEnvioPeriodoCompetencia {
        
        /// <summary>
        /// DataType=date writes only the calendar date, so any time of day on the DateTime is
        /// dropped. Neither date can be null, so both are written whenever the period object is
        /// present.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime DataInicial;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime DataFinal;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    public class ConsultarNfseServicoPrestadoEnvioPeriodoEmissao {
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime DataInicial;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime DataFinal;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd", IsNullable=false)]
    public class ConsultarNfseServicoPrestadoResposta {
        
        [System.Xml.Serialization.XmlElementAttribute("ListaMensagemRetorno", typeof(tcMensagemRetorno[]))]
        [System.Xml.Serialization.XmlElementAttribute("ListaNfse", typeof(ConsultarNfseServicoPrestadoRespostaListaNfse))]
        public object Item;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    public class ConsultarNfseServicoPrestadoRespostaListaNfse {
        
        /// <summary>
        /// Flattened into repeated CompNfse siblings with no wrapper element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("CompNfse")]
        public tcCompNfse[] CompNfse;
        
        /// <summary>
        /// Comes back as a string, so convert it before comparing or incrementing.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string ProximaPagina;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd", IsNullable=false)]
    public class ConsultarNfseServicoTomadoEnvio {
        
        public tcIdentificacaoConsulente Consulente;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string NumeroNfse;
        
        /// <summary>
        /// Period choice works as in the prestado request, with its own pair of classes; those
        /// classes are not interchangeable with the prestado ones.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("PeriodoCompetencia", typeof(ConsultarNfseServicoTomadoEnvioPeriodoCompetencia))]
        [System.Xml.Serialization.XmlElementAttribute("PeriodoEmissao", typeof(ConsultarNfseServicoTomadoEnvioPeriodoEmissao))]
        public object Item;
        
        public tcIdentificacaoPrestador Prestador;
        
        public tcIdentificacaoTomador Tomador;
        
        public tcIdentificacaoIntermediario Intermediario;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string Pagina;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    public class tcIdentificacaoConsulente {
        
        public tcCpfCnpj CpfCnpj;
        
        public string InscricaoMunicipal;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    public class ConsultarNfseServicoTomadoEnvioPeriodoCompetencia {
        
        /// <summary>
        /// Date-only serialization, as in the other period classes: the time of day is lost.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime DataInicial;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime DataFinal;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    public class ConsultarNfseServicoTomadoEnvioPeriodoEmissao {
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime DataInicial;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime DataFinal;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd", IsNullable=false)]
    public class ConsultarNfseServicoTomadoResposta {
        
        [System.Xml.Serialization.XmlElementAttribute("ListaMensagemRetorno", typeof(tcMensagemRetorno[]))]
        [System.Xml.Serialization.XmlElementAttribute("ListaNfse", typeof(ConsultarNfseServicoTomadoRespostaListaNfse))]
        public object Item;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    public class ConsultarNfseServicoTomadoRespostaListaNfse {
        
        /// <summary>
        /// Flattened into repeated CompNfse siblings with no wrapper element.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("CompNfse")]
        public tcCompNfse[] CompNfse;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string ProximaPagina;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd", IsNullable=false)]
    public class ConsultarNfseFaixaEnvio {
        
        public tcIdentificacaoPrestador Prestador;
        
        /// <summary>
        /// Range of note numbers to list, followed by the page to fetch.
        /// </summary>
        public ConsultarNfseFaixaEnvioFaixa Faixa;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string Pagina;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    public class ConsultarNfseFaixaEnvioFaixa {
        
        /// <summary>
        /// Both ends are strings, so nothing here checks that the start is not above the end.
        /// Comparing them as strings would misorder numbers of different lengths, e.g. "9" sorts
        /// after "10".
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string NumeroNfseInicial;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string NumeroNfseFinal;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd", IsNullable=false)]
    public class ConsultarNfseFaixaResposta {
        
        [System.Xml.Serialization.XmlElementAttribute("ListaMensagemRetorno", typeof(tcMensagemRetorno[]))]
        [System.Xml.Serialization.XmlElementAttribute("ListaNfse", typeof(ConsultarNfseFaixaRespostaListaNfse))]
        public object Item;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    public class ConsultarNfseFaixaRespostaListaNfse {
        
        /// <summary>
        /// Flattened into repeated CompNfse siblings, as in the other list replies.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("CompNfse")]
        public tcCompNfse[] CompNfse;
        
        /// <summary>
        /// This reply names its page field Pagina, not ProximaPagina as the prestado and tomado
        /// replies do, so shared paging code must read the right field per type.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string Pagina;
    }
}
