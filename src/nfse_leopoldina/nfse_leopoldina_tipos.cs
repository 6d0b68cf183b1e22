/*
 * Plain data classes that XmlSerializer maps onto the XML of one NFS-e v2.01 schema namespace,
 * plus two classes in the XML-DSig namespace. They cover the return-message lists, the header, and
 * the composite CompNfse document with its nested issued note, cancellation and substitution
 * blocks. The types hold only public fields and no methods, so all behaviour comes from the
 * serialization attributes: field nesting mirrors element nesting, and XmlAttribute fields become
 * attributes. Each optional value-type field is paired with an XmlIgnore'd bool named after it
 * plus Specified; that flag decides whether the element is written and is set to true when the
 * element is read.
 */
namespace nfse_leopoldina
{
    using System.Xml.Serialization;

    /// <summary>
    /// Root for a list of batch return messages. Each entry also identifies the RPS it refers to,
    /// unlike the entries of ListaMensagemRetorno, which carry a Correcao text instead.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd", IsNullable = false)]
    public class ListaMensagemRetornoLote {
        
        /// <summary>
        /// Naming the element on the array field writes the items flat, one MensagemRetorno element
        /// each, with no wrapper element. A null array writes no MensagemRetorno elements at all.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("MensagemRetorno")]
        public tcMensagemRetornoLote[] MensagemRetorno;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    public class tcMensagemRetornoLote {
        
        /// <summary>
        /// A null reference here leaves the IdentificacaoRps element out, because reference fields
        /// without IsNullable are omitted when null.
        /// </summary>
        public tcIdentificacaoRps IdentificacaoRps;
        
        public string Codigo;
        
        public string Mensagem;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    public class tcIdentificacaoRps
    {
        /// <summary>
        /// Mapped to a string with the xs:nonNegativeInteger data type, so a number of any length
        /// fits without overflowing a numeric field.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "nonNegativeInteger")]
        public string Numero;
        
        public string Serie;
        
        /// <summary>
        /// Tipo has no Specified flag, so it is always written and goes out as 0 when never set;
        /// sbyte limits it to -128..127.
        /// </summary>
        public sbyte Tipo;
    }
    
    /// <summary>
    /// Same field shape as ListaMensagemAlertaRetorno. The two differ only in the root element
    /// name, which XmlSerializer takes from the class name because XmlRoot names none.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd", IsNullable = false)]
    public class ListaMensagemRetorno {
        
        [System.Xml.Serialization.XmlElementAttribute("MensagemRetorno")]
        public tcMensagemRetorno[] MensagemRetorno;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    public class tcMensagemRetorno {
        
        public string Codigo;
        
        public string Mensagem;
        
        /// <summary>
        /// Correcao is a reference field, so leaving it null omits the element rather than writing
        /// it empty.
        /// </summary>
        public string Correcao;
    }

    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd", IsNullable = false)]
    public class ListaMensagemAlertaRetorno {
        
        [System.Xml.Serialization.XmlElementAttribute("MensagemRetorno")]
        public tcMensagemRetorno[] MensagemRetorno;
    }
    
    /// <summary>
    /// Header document: versao goes out as an attribute of the root element and versaoDados as a
    /// child element, both typed as xs:token.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd", IsNullable = false)]
    public class cabecalho {
        
        [System.Xml.Serialization.XmlElementAttribute(DataType = "token")]
        public string versaoDados;
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType = "token")]
        public string versao;
    }

    /// <summary>
    /// XmlRoot renames the root to CompNfse, so the document is named after the element, not after
    /// the class. Only the members among Nfse, NfseCancelamento and NfseSubstituicao that are not
    /// null are written.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("CompNfse", Namespace = "http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd", IsNullable = false)]
    public class tcCompNfse {
        
        public tcNfse Nfse;
        
        public tcCancelamentoNfse NfseCancelamento;
        
        public tcSubstituicaoNfse NfseSubstituicao;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    public class tcNfse {
        
        public tcInfNfse InfNfse;
        
        /// <summary>
        /// Placed in the XML-DSig namespace while the enclosing element stays in the NFS-e
        /// namespace. Because SignatureType has no members, only an empty Signature element is
        /// written, and the signature's children are not kept on reading.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.w3.org/2000/09/xmldsig#")]
        public SignatureType Signature;
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="token")]
        public string versao;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    public class tcInfNfse {
        
        [System.Xml.Serialization.XmlElementAttribute(DataType = "nonNegativeInteger")]
        public string Numero;
        
        public string CodigoVerificacao;
        
        /// <summary>
        /// Without a DataType this is written as xs:dateTime, including the time of day. The
        /// Competencia and Rps DataEmissao fields are different: they are date-only.
        /// </summary>
        public System.DateTime DataEmissao;

        /// <summary>
        /// A null string omits NfseSubstituida, which is how a note that replaces nothing is
        /// expressed.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "nonNegativeInteger")]
        public string NfseSubstituida;

        public string OutrasInformacoes;
        
        public tcValoresNfse ValoresNfse;
        
        /// <summary>
        /// ValorCredito is written only when ValorCreditoSpecified is true, and reading a document
        /// that has the element sets the flag. Example: ValorCredito = 12.50 with the flag left
        /// false produces no ValorCredito element at all.
        /// </summary>
        public decimal ValorCredito;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorCreditoSpecified;
        
        public tcDadosPrestador PrestadorServico;
        
        public tcIdentificacaoOrgaoGerador OrgaoGerador;
        
        public tcDeclaracaoPrestacaoServico DeclaracaoPrestacaoServico;
        
        /// <summary>
        /// Written as an attribute of InfNfse; a null Id writes no attribute.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Id;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    public class tcValoresNfse {
        
        /// <summary>
        /// BaseCalculo, Aliquota and ValorIss are optional through their Specified flags.
        /// ValorLiquidoNfse has no flag, so it is always written, as 0 when unset.
        /// </summary>
        public decimal BaseCalculo;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BaseCalculoSpecified;
        
        public decimal Aliquota;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AliquotaSpecified;
        
        public decimal ValorIss;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorIssSpecified;
        
        public decimal ValorLiquidoNfse;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    public class tcDadosPrestador {
        
        public tcIdentificacaoPrestador IdentificacaoPrestador;
        
        public string RazaoSocial;
        
        public string NomeFantasia;
        
        public tcEndereco Endereco;
        
        public tcContato Contato;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    public class tcIdentificacaoPrestador {
        
        public tcCpfCnpj CpfCnpj;
        
        public string InscricaoMunicipal;
    }
    
    
    /// <summary>
    /// Holds either a CPF or a CNPJ in one string. XmlChoiceIdentifier makes ItemElementName choose
    /// the element name Item is written under, and it records which of the two names was read.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    public class tcCpfCnpj {
        
        [System.Xml.Serialization.XmlElementAttribute("Cpf", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("Cnpj", typeof(string))]
        [System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
        public string Item;
        
        /// <summary>
        /// Cnpj is the enum's first member and so its zero value. A tcCpfCnpj whose ItemElementName
        /// is never assigned therefore writes Item as a Cnpj element, whatever the string holds.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ItemChoiceType ItemElementName;
    }
        
    /// <summary>
    /// IncludeInSchema = false keeps this enum out of generated schemas. For the choice mapping on
    /// tcCpfCnpj.Item to resolve, its member names must match the element names listed there, Cpf
    /// and Cnpj.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd", IncludeInSchema = false)]
    public enum ItemChoiceType {
        
        Cnpj,
        
        Cpf,
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    public class tcEndereco {
        
        public string Endereco;
        
        public string Numero;
        
        public string Complemento;
        
        public string Bairro;
        
        /// <summary>
        /// In an address the municipality code is optional and is left out unless
        /// CodigoMunicipioSpecified is true.
        /// </summary>
        public int CodigoMunicipio;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CodigoMunicipioSpecified;
        
        public string Uf;
        
        /// <summary>
        /// CodigoPais and Cep are strings, so a null value simply omits the element.
        /// </summary>
        public string CodigoPais;
        
        public string Cep;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    public class tcContato {
        
        public string Telefone;
        
        public string Email;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    public class tcIdentificacaoOrgaoGerador {
        
        /// <summary>
        /// Unlike the address field of the same name, this CodigoMunicipio has no Specified flag,
        /// so it is always written, as 0 when unset.
        /// </summary>
        public int CodigoMunicipio;
        
        public string Uf;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    public class tcDeclaracaoPrestacaoServico {
        
        /// <summary>
        /// Pairs the declaration body with its own XML-DSig Signature element. Either one is
        /// omitted when null.
        /// </summary>
        public tcInfDeclaracaoPrestacaoServico InfDeclaracaoPrestacaoServico;
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.w3.org/2000/09/xmldsig#")]
        public SignatureType Signature;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    public class tcInfDeclaracaoPrestacaoServico {
        
        public tcInfRps Rps;
        
        /// <summary>
        /// DataType date writes only the yyyy-MM-dd part, so any time of day in this DateTime is
        /// dropped. An unset field goes out as DateTime.MinValue's date.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime Competencia;
        
        public tcDadosServico Servico;

        public tcIdentificacaoPrestador Prestador;
        
        public tcDadosTomador TomadorServico;

        public tcDadosIntermediario Intermediario;
        
        public tcDadosConstrucaoCivil ConstrucaoCivil;
        
        /// <summary>
        /// RegimeEspecialTributacao is written only when its Specified flag is true.
        /// OptanteSimplesNacional and IncentivoFiscal have no flag and are always written, as 0
        /// when unset.
        /// </summary>
        public sbyte RegimeEspecialTributacao;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RegimeEspecialTributacaoSpecified;
        
        public sbyte OptanteSimplesNacional;
        
        public sbyte IncentivoFiscal;
        
        /// <summary>
        /// The declaration's Id is an attribute of InfDeclaracaoPrestacaoServico; a null Id omits
        /// it.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Id;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    public class tcInfRps {
        
        public tcIdentificacaoRps IdentificacaoRps;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime DataEmissao;
        
        /// <summary>
        /// Status is always written. RpsSubstituido reuses the RPS identity shape and is omitted
        /// when null.
        /// </summary>
        public sbyte Status;
        
        public tcIdentificacaoRps RpsSubstituido;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Id;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    public class tcDadosServico {
        
        public tcValoresDeclaracaoServico Valores;
        
        /// <summary>
        /// IssRetido is always written, while ResponsavelRetencao appears only with
        /// ResponsavelRetencaoSpecified set.
        /// </summary>
        public sbyte IssRetido;
        
        public sbyte ResponsavelRetencao;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ResponsavelRetencaoSpecified;
        
        public string ItemListaServico;
        
        /// <summary>
        /// CodigoCnae and MunicipioIncidencia are optional through their flags. CodigoMunicipio and
        /// ExigibilidadeISS have none and are always written.
        /// </summary>
        public int CodigoCnae;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CodigoCnaeSpecified;
        
        public string CodigoTributacaoMunicipio;
        
        public string Discriminacao;
        
        public int CodigoMunicipio;
        
        public string CodigoPais;
        
        public sbyte ExigibilidadeISS;
        
        public int MunicipioIncidencia;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MunicipioIncidenciaSpecified;
        
        public string NumeroProcesso;
    }
    
    /// <summary>
    /// Only ValorServicos is written unconditionally; every other amount goes out only when its
    /// Specified flag is true. Example: ValorServicos = 1000 and ValorIss = 20 with only
    /// ValorIssSpecified set yields just the ValorServicos and ValorIss elements.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    public class tcValoresDeclaracaoServico {
        
        public decimal ValorServicos;
        
        public decimal ValorDeducoes;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorDeducoesSpecified;
        
        public decimal ValorPis;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorPisSpecified;
        
        public decimal ValorCofins;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorCofinsSpecified;
        
        public decimal ValorInss;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorInssSpecified;
        
        public decimal ValorIr;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorIrSpecified;
        
        public decimal ValorCsll;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorCsllSpecified;
        
        public decimal OutrasRetencoes;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OutrasRetencoesSpecified;
        
        public decimal ValorIss;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValorIssSpecified;
        
        public decimal Aliquota;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AliquotaSpecified;
        
        public decimal DescontoIncondicionado;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DescontoIncondicionadoSpecified;
        
        public decimal DescontoCondicionado;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DescontoCondicionadoSpecified;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    public class tcDadosTomador {
        
        /// <summary>
        /// Reuses the same tcEndereco and tcContato types as the provider data, so the
        /// optional-field rules of the address apply to the taker too.
        /// </summary>
        public tcIdentificacaoTomador IdentificacaoTomador;
        
        public string RazaoSocial;
        
        public tcEndereco Endereco;
        
        public tcContato Contato;
    }
    
    /// <summary>
    /// Same fields as tcIdentificacaoPrestador and tcIdentificacaoIntermediario, but a distinct XML
    /// type, so the three are not interchangeable in code.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    public class tcIdentificacaoTomador {
        
        public tcCpfCnpj CpfCnpj;
        
        public string InscricaoMunicipal;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    public class tcDadosIntermediario {
        
        public tcIdentificacaoIntermediario IdentificacaoIntermediario;
        
        public string RazaoSocial;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    public class tcIdentificacaoIntermediario {
        
        public tcCpfCnpj CpfCnpj;
        
        public string InscricaoMunicipal;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    public class tcDadosConstrucaoCivil {
        
        public string CodigoObra;
        
        public string Art;
    }
    
    /// <summary>
    /// Has no members. Serialization writes an empty Signature element in the XML-DSig namespace,
    /// and deserialization keeps none of a Signature element's children.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.w3.org/2000/09/xmldsig#")]
    [System.Xml.Serialization.XmlRootAttribute("Signature", Namespace = "http://www.w3.org/2000/09/xmldsig#", IsNullable = false)]
    public class SignatureType {
    }
    
    /// <summary>
    /// Each byte array is written as base64 text through DataType base64Binary and decoded back to
    /// bytes on reading. A null array omits its element.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.w3.org/2000/09/xmldsig#")]
    [System.Xml.Serialization.XmlRootAttribute("DSAKeyValue", Namespace = "http://www.w3.org/2000/09/xmldsig#", IsNullable = false)]
    public class DSAKeyValueType {
        
        [System.Xml.Serialization.XmlElementAttribute(DataType = "base64Binary")]
        public byte[] P;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType = "base64Binary")]
        public byte[] Q;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType = "base64Binary")]
        public byte[] G;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType = "base64Binary")]
        public byte[] Y;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType = "base64Binary")]
        public byte[] J;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType = "base64Binary")]
        public byte[] Seed;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType = "base64Binary")]
        public byte[] PgenCounter;
    }
    
    /// <summary>
    /// Cancellation block of CompNfse. The confirmation wraps the original request together with
    /// the DataHora it was confirmed at, which is written as xs:dateTime with its time.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    public class tcCancelamentoNfse {
        
        public tcConfirmacaoCancelamento Confirmacao;
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.w3.org/2000/09/xmldsig#")]
        public SignatureType Signature;
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="token")]
        public string versao;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    public class tcConfirmacaoCancelamento {
        
        public tcPedidoCancelamento Pedido;
        
        public System.DateTime DataHora;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Id;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    public class tcPedidoCancelamento {
        
        public tcInfPedidoCancelamento InfPedidoCancelamento;
        
        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://www.w3.org/2000/09/xmldsig#")]
        public SignatureType Signature;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    public class tcInfPedidoCancelamento {
        
        public tcIdentificacaoNfse IdentificacaoNfse;
        
        /// <summary>
        /// CodigoCancelamento is written only when CodigoCancelamentoSpecified is true.
        /// </summary>
        public sbyte CodigoCancelamento;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CodigoCancelamentoSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Id;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    public class tcIdentificacaoNfse {
        
        [System.Xml.Serialization.XmlElementAttribute(DataType = "nonNegativeInteger")]
        public string Numero;
        
        public tcCpfCnpj CpfCnpj;
        
        public string InscricaoMunicipal;
        
        /// <summary>
        /// Required here: with no Specified flag, CodigoMunicipio always appears, as 0 when unset.
        /// </summary>
        public int CodigoMunicipio;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    public class tcSubstituicaoNfse {
        
        public tcInfSubstituicaoNfse SubstituicaoNfse;
        
        /// <summary>
        /// An array under XmlElement("Signature") writes each entry as its own Signature sibling
        /// element, so the substitution block can carry more than one signature.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("Signature", Namespace="http://www.w3.org/2000/09/xmldsig#")]
        public SignatureType[] Signature;
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="token")]
        public string versao;
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://nfeleopoldina.portalfacil.com.br/homologacao/schema/nfse_v201.xsd")]
    public class tcInfSubstituicaoNfse {
        
        /// <summary>
        /// The replacing note's number is kept as text with the nonNegativeInteger data type. Id
        /// goes out as an attribute and is omitted when null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string NfseSubstituidora;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Id;
    }
}
