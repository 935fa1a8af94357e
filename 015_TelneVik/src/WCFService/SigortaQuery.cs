namespace TelneVik.WCFService {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SigortaQuery", Namespace="http://schemas.datacontract.org/2004/07/TelneVik")]
    [System.SerializableAttribute()]
    public class SigortaQuery : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AIG_KomisyonField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AIG_SigortaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Ak_KomisyonField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Ak_SigortaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Allianz_KomisyonField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Allianz_SigortaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Allianz_Super_KomisyonField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Allianz_Super_SigortaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Allianz_TeklifField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Anadolu_KomisyonField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Anadolu_SigortaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Anadolu_TeklifField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Ankara_KomisyonField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Ankara_SigortaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AracCinsiField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AracSahibiField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AracSahibiTcVergiNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Aviva_KomisyonField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Aviva_SigortaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Axa_KomisyonField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Axa_SigortaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BaslangicTarihiField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BelgeAsbisNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BitisTarihiField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Doga_KomisyonField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Doga_SigortaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DosyaAdiField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Dubai_SigortaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Ergo_KomisyonField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Ergo_SigortaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Ergo_TeklifField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Ethica_SigortaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Eureko_KomisyonField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Eureko_SigortaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Eureko_TeklifField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Euro_SigortaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Generali_KomisyonField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Generali_SigortaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Groupama_KomisyonField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Groupama_SigortaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Gunes_KomisyonField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Gunes_SigortaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string HDIWeb_SigortaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string HDI_KomisyonField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string HDI_SigortaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Halk_KomisyonField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Halk_SigortaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Hur_SigortaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Isik_KomisyonField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Isik_SigortaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int KalanGunField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string KaskoAcentaKoduField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string KaskoBaslangicTarihiField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string KaskoBitisTarihiField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string KaskoDegeriField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string KaskoPoliceKoduField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string KaskoSirketiAdiField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Koru_KomisyonField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Koru_SigortaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Liberty_KomisyonField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Liberty_SigortaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Mapfre_KomisyonField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Mapfre_SigortaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Mapfre_TeklifField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MarkasiField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ModeliField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Neova_KomisyonField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Neova_SigortaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string OncekiAcentaKoduField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool OncekiPoliceBilgileriniKullanField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string OncekiPoliceKoduField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string OncekiSigortaSirketiAdiField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string OncekiYenilemeSayisiField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Orient_KomisyonField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Orient_SigortaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PlakaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PolicelestirmeSirketiField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Ray_KomisyonField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Ray_SigortaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SBN_KomisyonField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SBN_SigortaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int SigortaQueryIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Sompo_JaponField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Sompo_KomisyonField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SorgulatanAdiSoyadiField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int SorgulatanUyeIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SorgulayanAdiSoyadiField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int SorgulayanUyeIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SubeAdiField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TarihField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TescilTarihiField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Ticaret_SigortaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TipiField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TramerField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Turk_Nippon_KomisyonField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Turk_Nippon_SigortaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Turkland_KomisyonField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Turkland_SigortaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool WebSorgusumuField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Yapi_Kredi_SigortaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ZamanField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Ziraat_SigortaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Zurich_KomisyonField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string Zurich_SigortaField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AIG_Komisyon {
            get {
                return this.AIG_KomisyonField;
            }
            set {
                if ((object.ReferenceEquals(this.AIG_KomisyonField, value) != true)) {
                    this.AIG_KomisyonField = value;
                    this.RaisePropertyChanged("AIG_Komisyon");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AIG_Sigorta {
            get {
                return this.AIG_SigortaField;
            }
            set {
                if ((object.ReferenceEquals(this.AIG_SigortaField, value) != true)) {
                    this.AIG_SigortaField = value;
                    this.RaisePropertyChanged("AIG_Sigorta");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Ak_Komisyon {
            get {
                return this.Ak_KomisyonField;
            }
            set {
                if ((object.ReferenceEquals(this.Ak_KomisyonField, value) != true)) {
                    this.Ak_KomisyonField = value;
                    this.RaisePropertyChanged("Ak_Komisyon");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Ak_Sigorta {
            get {
                return this.Ak_SigortaField;
            }
            set {
                if ((object.ReferenceEquals(this.Ak_SigortaField, value) != true)) {
                    this.Ak_SigortaField = value;
                    this.RaisePropertyChanged("Ak_Sigorta");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Allianz_Komisyon {
            get {
                return this.Allianz_KomisyonField;
            }
            set {
                if ((object.ReferenceEquals(this.Allianz_KomisyonField, value) != true)) {
                    this.Allianz_KomisyonField = value;
                    this.RaisePropertyChanged("Allianz_Komisyon");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Allianz_Sigorta {
            get {
                return this.Allianz_SigortaField;
            }
            set {
                if ((object.ReferenceEquals(this.Allianz_SigortaField, value) != true)) {
                    this.Allianz_SigortaField = value;
                    this.RaisePropertyChanged("Allianz_Sigorta");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Allianz_Super_Komisyon {
            get {
                return this.Allianz_Super_KomisyonField;
            }
            set {
                if ((object.ReferenceEquals(this.Allianz_Super_KomisyonField, value) != true)) {
                    this.Allianz_Super_KomisyonField = value;
                    this.RaisePropertyChanged("Allianz_Super_Komisyon");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Allianz_Super_Sigorta {
            get {
                return this.Allianz_Super_SigortaField;
            }
            set {
                if ((object.ReferenceEquals(this.Allianz_Super_SigortaField, value) != true)) {
                    this.Allianz_Super_SigortaField = value;
                    this.RaisePropertyChanged("Allianz_Super_Sigorta");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Allianz_Teklif {
            get {
                return this.Allianz_TeklifField;
            }
            set {
                if ((object.ReferenceEquals(this.Allianz_TeklifField, value) != true)) {
                    this.Allianz_TeklifField = value;
                    this.RaisePropertyChanged("Allianz_Teklif");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Anadolu_Komisyon {
            get {
                return this.Anadolu_KomisyonField;
            }
            set {
                if ((object.ReferenceEquals(this.Anadolu_KomisyonField, value) != true)) {
                    this.Anadolu_KomisyonField = value;
                    this.RaisePropertyChanged("Anadolu_Komisyon");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Anadolu_Sigorta {
            get {
                return this.Anadolu_SigortaField;
            }
            set {
                if ((object.ReferenceEquals(this.Anadolu_SigortaField, value) != true)) {
                    this.Anadolu_SigortaField = value;
                    this.RaisePropertyChanged("Anadolu_Sigorta");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Anadolu_Teklif {
            get {
                return this.Anadolu_TeklifField;
            }
            set {
                if ((object.ReferenceEquals(this.Anadolu_TeklifField, value) != true)) {
                    this.Anadolu_TeklifField = value;
                    this.RaisePropertyChanged("Anadolu_Teklif");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Ankara_Komisyon {
            get {
                return this.Ankara_KomisyonField;
            }
            set {
                if ((object.ReferenceEquals(this.Ankara_KomisyonField, value) != true)) {
                    this.Ankara_KomisyonField = value;
                    this.RaisePropertyChanged("Ankara_Komisyon");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Ankara_Sigorta {
            get {
                return this.Ankara_SigortaField;
            }
            set {
                if ((object.ReferenceEquals(this.Ankara_SigortaField, value) != true)) {
                    this.Ankara_SigortaField = value;
                    this.RaisePropertyChanged("Ankara_Sigorta");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AracCinsi {
            get {
                return this.AracCinsiField;
            }
            set {
                if ((object.ReferenceEquals(this.AracCinsiField, value) != true)) {
                    this.AracCinsiField = value;
                    this.RaisePropertyChanged("AracCinsi");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AracSahibi {
            get {
                return this.AracSahibiField;
            }
            set {
                if ((object.ReferenceEquals(this.AracSahibiField, value) != true)) {
                    this.AracSahibiField = value;
                    this.RaisePropertyChanged("AracSahibi");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AracSahibiTcVergiNo {
            get {
                return this.AracSahibiTcVergiNoField;
            }
            set {
                if ((object.ReferenceEquals(this.AracSahibiTcVergiNoField, value) != true)) {
                    this.AracSahibiTcVergiNoField = value;
                    this.RaisePropertyChanged("AracSahibiTcVergiNo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Aviva_Komisyon {
            get {
                return this.Aviva_KomisyonField;
            }
            set {
                if ((object.ReferenceEquals(this.Aviva_KomisyonField, value) != true)) {
                    this.Aviva_KomisyonField = value;
                    this.RaisePropertyChanged("Aviva_Komisyon");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Aviva_Sigorta {
            get {
                return this.Aviva_SigortaField;
            }
            set {
                if ((object.ReferenceEquals(this.Aviva_SigortaField, value) != true)) {
                    this.Aviva_SigortaField = value;
                    this.RaisePropertyChanged("Aviva_Sigorta");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Axa_Komisyon {
            get {
                return this.Axa_KomisyonField;
            }
            set {
                if ((object.ReferenceEquals(this.Axa_KomisyonField, value) != true)) {
                    this.Axa_KomisyonField = value;
                    this.RaisePropertyChanged("Axa_Komisyon");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Axa_Sigorta {
            get {
                return this.Axa_SigortaField;
            }
            set {
                if ((object.ReferenceEquals(this.Axa_SigortaField, value) != true)) {
                    this.Axa_SigortaField = value;
                    this.RaisePropertyChanged("Axa_Sigorta");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BaslangicTarihi {
            get {
                return this.BaslangicTarihiField;
            }
            set {
                if ((object.ReferenceEquals(this.BaslangicTarihiField, value) != true)) {
                    this.BaslangicTarihiField = value;
                    this.RaisePropertyChanged("BaslangicTarihi");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BelgeAsbisNo {
            get {
                return this.BelgeAsbisNoField;
            }
            set {
                if ((object.ReferenceEquals(this.BelgeAsbisNoField, value) != true)) {
                    this.BelgeAsbisNoField = value;
                    this.RaisePropertyChanged("BelgeAsbisNo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BitisTarihi {
            get {
                return this.BitisTarihiField;
            }
            set {
                if ((object.ReferenceEquals(this.BitisTarihiField, value) != true)) {
                    this.BitisTarihiField = value;
                    this.RaisePropertyChanged("BitisTarihi");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Doga_Komisyon {
            get {
                return this.Doga_KomisyonField;
            }
            set {
                if ((object.ReferenceEquals(this.Doga_KomisyonField, value) != true)) {
                    this.Doga_KomisyonField = value;
                    this.RaisePropertyChanged("Doga_Komisyon");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Doga_Sigorta {
            get {
                return this.Doga_SigortaField;
            }
            set {
                if ((object.ReferenceEquals(this.Doga_SigortaField, value) != true)) {
                    this.Doga_SigortaField = value;
                    this.RaisePropertyChanged("Doga_Sigorta");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DosyaAdi {
            get {
                return this.DosyaAdiField;
            }
            set {
                if ((object.ReferenceEquals(this.DosyaAdiField, value) != true)) {
                    this.DosyaAdiField = value;
                    this.RaisePropertyChanged("DosyaAdi");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Dubai_Sigorta {
            get {
                return this.Dubai_SigortaField;
            }
            set {
                if ((object.ReferenceEquals(this.Dubai_SigortaField, value) != true)) {
                    this.Dubai_SigortaField = value;
                    this.RaisePropertyChanged("Dubai_Sigorta");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Ergo_Komisyon {
            get {
                return this.Ergo_KomisyonField;
            }
            set {
                if ((object.ReferenceEquals(this.Ergo_KomisyonField, value) != true)) {
                    this.Ergo_KomisyonField = value;
                    this.RaisePropertyChanged("Ergo_Komisyon");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Ergo_Sigorta {
            get {
                return this.Ergo_SigortaField;
            }
            set {
                if ((object.ReferenceEquals(this.Ergo_SigortaField, value) != true)) {
                    this.Ergo_SigortaField = value;
                    this.RaisePropertyChanged("Ergo_Sigorta");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Ergo_Teklif {
            get {
                return this.Ergo_TeklifField;
            }
            set {
                if ((object.ReferenceEquals(this.Ergo_TeklifField, value) != true)) {
                    this.Ergo_TeklifField = value;
                    this.RaisePropertyChanged("Ergo_Teklif");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Ethica_Sigorta {
            get {
                return this.Ethica_SigortaField;
            }
            set {
                if ((object.ReferenceEquals(this.Ethica_SigortaField, value) != true)) {
                    this.Ethica_SigortaField = value;
                    this.RaisePropertyChanged("Ethica_Sigorta");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Eureko_Komisyon {
            get {
                return this.Eureko_KomisyonField;
            }
            set {
                if ((object.ReferenceEquals(this.Eureko_KomisyonField, value) != true)) {
                    this.Eureko_KomisyonField = value;
                    this.RaisePropertyChanged("Eureko_Komisyon");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Eureko_Sigorta {
            get {
                return this.Eureko_SigortaField;
            }
            set {
                if ((object.ReferenceEquals(this.Eureko_SigortaField, value) != true)) {
                    this.Eureko_SigortaField = value;
                    this.RaisePropertyChanged("Eureko_Sigorta");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Eureko_Teklif {
            get {
                return this.Eureko_TeklifField;
            }
            set {
                if ((object.ReferenceEquals(this.Eureko_TeklifField, value) != true)) {
                    this.Eureko_TeklifField = value;
                    this.RaisePropertyChanged("Eureko_Teklif");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Euro_Sigorta {
            get {
                return this.Euro_SigortaField;
            }
            set {
                if ((object.ReferenceEquals(this.Euro_SigortaField, value) != true)) {
                    this.Euro_SigortaField = value;
                    this.RaisePropertyChanged("Euro_Sigorta");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Generali_Komisyon {
            get {
                return this.Generali_KomisyonField;
            }
            set {
                if ((object.ReferenceEquals(this.Generali_KomisyonField, value) != true)) {
                    this.Generali_KomisyonField = value;
                    this.RaisePropertyChanged("Generali_Komisyon");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Generali_Sigorta {
            get {
                return this.Generali_SigortaField;
            }
            set {
                if ((object.ReferenceEquals(this.Generali_SigortaField, value) != true)) {
                    this.Generali_SigortaField = value;
                    this.RaisePropertyChanged("Generali_Sigorta");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Groupama_Komisyon {
            get {
                return this.Groupama_KomisyonField;
            }
            set {
                if ((object.ReferenceEquals(this.Groupama_KomisyonField, value) != true)) {
                    this.Groupama_KomisyonField = value;
                    this.RaisePropertyChanged("Groupama_Komisyon");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Groupama_Sigorta {
            get {
                return this.Groupama_SigortaField;
            }
            set {
                if ((object.ReferenceEquals(this.Groupama_SigortaField, value) != true)) {
                    this.Groupama_SigortaField = value;
                    this.RaisePropertyChanged("Groupama_Sigorta");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Gunes_Komisyon {
            get {
                return this.Gunes_KomisyonField;
            }
            set {
                if ((object.ReferenceEquals(this.Gunes_KomisyonField, value) != true)) {
                    this.Gunes_KomisyonField = value;
                    this.RaisePropertyChanged("Gunes_Komisyon");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Gunes_Sigorta {
            get {
                return this.Gunes_SigortaField;
            }
            set {
                if ((object.ReferenceEquals(this.Gunes_SigortaField, value) != true)) {
                    this.Gunes_SigortaField = value;
                    this.RaisePropertyChanged("Gunes_Sigorta");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string HDIWeb_Sigorta {
            get {
                return this.HDIWeb_SigortaField;
            }
            set {
                if ((object.ReferenceEquals(this.HDIWeb_SigortaField, value) != true)) {
                    this.HDIWeb_SigortaField = value;
                    this.RaisePropertyChanged("HDIWeb_Sigorta");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string HDI_Komisyon {
            get {
                return this.HDI_KomisyonField;
            }
            set {
                if ((object.ReferenceEquals(this.HDI_KomisyonField, value) != true)) {
                    this.HDI_KomisyonField = value;
                    this.RaisePropertyChanged("HDI_Komisyon");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string HDI_Sigorta {
            get {
                return this.HDI_SigortaField;
            }
            set {
                if ((object.ReferenceEquals(this.HDI_SigortaField, value) != true)) {
                    this.HDI_SigortaField = value;
                    this.RaisePropertyChanged("HDI_Sigorta");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Halk_Komisyon {
            get {
                return this.Halk_KomisyonField;
            }
            set {
                if ((object.ReferenceEquals(this.Halk_KomisyonField, value) != true)) {
                    this.Halk_KomisyonField = value;
                    this.RaisePropertyChanged("Halk_Komisyon");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Halk_Sigorta {
            get {
                return this.Halk_SigortaField;
            }
            set {
                if ((object.ReferenceEquals(this.Halk_SigortaField, value) != true)) {
                    this.Halk_SigortaField = value;
                    this.RaisePropertyChanged("Halk_Sigorta");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Hur_Sigorta {
            get {
                return this.Hur_SigortaField;
            }
            set {
                if ((object.ReferenceEquals(this.Hur_SigortaField, value) != true)) {
                    this.Hur_SigortaField = value;
                    this.RaisePropertyChanged("Hur_Sigorta");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Isik_Komisyon {
            get {
                return this.Isik_KomisyonField;
            }
            set {
                if ((object.ReferenceEquals(this.Isik_KomisyonField, value) != true)) {
                    this.Isik_KomisyonField = value;
                    this.RaisePropertyChanged("Isik_Komisyon");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Isik_Sigorta {
            get {
                return this.Isik_SigortaField;
            }
            set {
                if ((object.ReferenceEquals(this.Isik_SigortaField, value) != true)) {
                    this.Isik_SigortaField = value;
                    this.RaisePropertyChanged("Isik_Sigorta");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int KalanGun {
            get {
                return this.KalanGunField;
            }
            set {
                if ((this.KalanGunField.Equals(value) != true)) {
                    this.KalanGunField = value;
                    this.RaisePropertyChanged("KalanGun");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string KaskoAcentaKodu {
            get {
                return this.KaskoAcentaKoduField;
            }
            set {
                if ((object.ReferenceEquals(this.KaskoAcentaKoduField, value) != true)) {
                    this.KaskoAcentaKoduField = value;
                    this.RaisePropertyChanged("KaskoAcentaKodu");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string KaskoBaslangicTarihi {
            get {
                return this.KaskoBaslangicTarihiField;
            }
            set {
                if ((object.ReferenceEquals(this.KaskoBaslangicTarihiField, value) != true)) {
                    this.KaskoBaslangicTarihiField = value;
                    this.RaisePropertyChanged("KaskoBaslangicTarihi");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string KaskoBitisTarihi {
            get {
                return this.KaskoBitisTarihiField;
            }
            set {
                if ((object.ReferenceEquals(this.KaskoBitisTarihiField, value) != true)) {
                    this.KaskoBitisTarihiField = value;
                    this.RaisePropertyChanged("KaskoBitisTarihi");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string KaskoDegeri {
            get {
                return this.KaskoDegeriField;
            }
            set {
                if ((object.ReferenceEquals(this.KaskoDegeriField, value) != true)) {
                    this.KaskoDegeriField = value;
                    this.RaisePropertyChanged("KaskoDegeri");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string KaskoPoliceKodu {
            get {
                return this.KaskoPoliceKoduField;
            }
            set {
                if ((object.ReferenceEquals(this.KaskoPoliceKoduField, value) != true)) {
                    this.KaskoPoliceKoduField = value;
                    this.RaisePropertyChanged("KaskoPoliceKodu");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string KaskoSirketiAdi {
            get {
                return this.KaskoSirketiAdiField;
            }
            set {
                if ((object.ReferenceEquals(this.KaskoSirketiAdiField, value) != true)) {
                    this.KaskoSirketiAdiField = value;
                    this.RaisePropertyChanged("KaskoSirketiAdi");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Koru_Komisyon {
            get {
                return this.Koru_KomisyonField;
            }
            set {
                if ((object.ReferenceEquals(this.Koru_KomisyonField, value) != true)) {
                    this.Koru_KomisyonField = value;
                    this.RaisePropertyChanged("Koru_Komisyon");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Koru_Sigorta {
            get {
                return this.Koru_SigortaField;
            }
            set {
                if ((object.ReferenceEquals(this.Koru_SigortaField, value) != true)) {
                    this.Koru_SigortaField = value;
                    this.RaisePropertyChanged("Koru_Sigorta");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Liberty_Komisyon {
            get {
                return this.Liberty_KomisyonField;
            }
            set {
                if ((object.ReferenceEquals(this.Liberty_KomisyonField, value) != true)) {
                    this.Liberty_KomisyonField = value;
                    this.RaisePropertyChanged("Liberty_Komisyon");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Liberty_Sigorta {
            get {
                return this.Liberty_SigortaField;
            }
            set {
                if ((object.ReferenceEquals(this.Liberty_SigortaField, value) != true)) {
                    this.Liberty_SigortaField = value;
                    this.RaisePropertyChanged("Liberty_Sigorta");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Mapfre_Komisyon {
            get {
                return this.Mapfre_KomisyonField;
            }
            set {
                if ((object.ReferenceEquals(this.Mapfre_KomisyonField, value) != true)) {
                    this.Mapfre_KomisyonField = value;
                    this.RaisePropertyChanged("Mapfre_Komisyon");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Mapfre_Sigorta {
            get {
                return this.Mapfre_SigortaField;
            }
            set {
                if ((object.ReferenceEquals(this.Mapfre_SigortaField, value) != true)) {
                    this.Mapfre_SigortaField = value;
                    this.RaisePropertyChanged("Mapfre_Sigorta");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Mapfre_Teklif {
            get {
                return this.Mapfre_TeklifField;
            }
            set {
                if ((object.ReferenceEquals(this.Mapfre_TeklifField, value) != true)) {
                    this.Mapfre_TeklifField = value;
                    this.RaisePropertyChanged("Mapfre_Teklif");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Markasi {
            get {
                return this.MarkasiField;
            }
            set {
                if ((object.ReferenceEquals(this.MarkasiField, value) != true)) {
                    this.MarkasiField = value;
                    this.RaisePropertyChanged("Markasi");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Modeli {
            get {
                return this.ModeliField;
            }
            set {
                if ((object.ReferenceEquals(this.ModeliField, value) != true)) {
                    this.ModeliField = value;
                    this.RaisePropertyChanged("Modeli");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Neova_Komisyon {
            get {
                return this.Neova_KomisyonField;
            }
            set {
                if ((object.ReferenceEquals(this.Neova_KomisyonField, value) != true)) {
                    this.Neova_KomisyonField = value;
                    this.RaisePropertyChanged("Neova_Komisyon");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Neova_Sigorta {
            get {
                return this.Neova_SigortaField;
            }
            set {
                if ((object.ReferenceEquals(this.Neova_SigortaField, value) != true)) {
                    this.Neova_SigortaField = value;
                    this.RaisePropertyChanged("Neova_Sigorta");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OncekiAcentaKodu {
            get {
                return this.OncekiAcentaKoduField;
            }
            set {
                if ((object.ReferenceEquals(this.OncekiAcentaKoduField, value) != true)) {
                    this.OncekiAcentaKoduField = value;
                    this.RaisePropertyChanged("OncekiAcentaKodu");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool OncekiPoliceBilgileriniKullan {
            get {
                return this.OncekiPoliceBilgileriniKullanField;
            }
            set {
                if ((this.OncekiPoliceBilgileriniKullanField.Equals(value) != true)) {
                    this.OncekiPoliceBilgileriniKullanField = value;
                    this.RaisePropertyChanged("OncekiPoliceBilgileriniKullan");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OncekiPoliceKodu {
            get {
                return this.OncekiPoliceKoduField;
            }
            set {
                if ((object.ReferenceEquals(this.OncekiPoliceKoduField, value) != true)) {
                    this.OncekiPoliceKoduField = value;
                    this.RaisePropertyChanged("OncekiPoliceKodu");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OncekiSigortaSirketiAdi {
            get {
                return this.OncekiSigortaSirketiAdiField;
            }
            set {
                if ((object.ReferenceEquals(this.OncekiSigortaSirketiAdiField, value) != true)) {
                    this.OncekiSigortaSirketiAdiField = value;
                    this.RaisePropertyChanged("OncekiSigortaSirketiAdi");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OncekiYenilemeSayisi {
            get {
                return this.OncekiYenilemeSayisiField;
            }
            set {
                if ((object.ReferenceEquals(this.OncekiYenilemeSayisiField, value) != true)) {
                    this.OncekiYenilemeSayisiField = value;
                    this.RaisePropertyChanged("OncekiYenilemeSayisi");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Orient_Komisyon {
            get {
                return this.Orient_KomisyonField;
            }
            set {
                if ((object.ReferenceEquals(this.Orient_KomisyonField, value) != true)) {
                    this.Orient_KomisyonField = value;
                    this.RaisePropertyChanged("Orient_Komisyon");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Orient_Sigorta {
            get {
                return this.Orient_SigortaField;
            }
            set {
                if ((object.ReferenceEquals(this.Orient_SigortaField, value) != true)) {
                    this.Orient_SigortaField = value;
                    this.RaisePropertyChanged("Orient_Sigorta");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Plaka {
            get {
                return this.PlakaField;
            }
            set {
                if ((object.ReferenceEquals(this.PlakaField, value) != true)) {
                    this.PlakaField = value;
                    this.RaisePropertyChanged("Plaka");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PolicelestirmeSirketi {
            get {
                return this.PolicelestirmeSirketiField;
            }
            set {
                if ((object.ReferenceEquals(this.PolicelestirmeSirketiField, value) != true)) {
                    this.PolicelestirmeSirketiField = value;
                    this.RaisePropertyChanged("PolicelestirmeSirketi");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Ray_Komisyon {
            get {
                return this.Ray_KomisyonField;
            }
            set {
                if ((object.ReferenceEquals(this.Ray_KomisyonField, value) != true)) {
                    this.Ray_KomisyonField = value;
                    this.RaisePropertyChanged("Ray_Komisyon");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Ray_Sigorta {
            get {
                return this.Ray_SigortaField;
            }
            set {
                if ((object.ReferenceEquals(this.Ray_SigortaField, value) != true)) {
                    this.Ray_SigortaField = value;
                    this.RaisePropertyChanged("Ray_Sigorta");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SBN_Komisyon {
            get {
                return this.SBN_KomisyonField;
            }
            set {
                if ((object.ReferenceEquals(this.SBN_KomisyonField, value) != true)) {
                    this.SBN_KomisyonField = value;
                    this.RaisePropertyChanged("SBN_Komisyon");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SBN_Sigorta {
            get {
                return this.SBN_SigortaField;
            }
            set {
                if ((object.ReferenceEquals(this.SBN_SigortaField, value) != true)) {
                    this.SBN_SigortaField = value;
                    this.RaisePropertyChanged("SBN_Sigorta");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int SigortaQueryID {
            get {
                return this.SigortaQueryIDField;
            }
            set {
                if ((this.SigortaQueryIDField.Equals(value) != true)) {
                    this.SigortaQueryIDField = value;
                    this.RaisePropertyChanged("SigortaQueryID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Sompo_Japon {
            get {
                return this.Sompo_JaponField;
            }
            set {
                if ((object.ReferenceEquals(this.Sompo_JaponField, value) != true)) {
                    this.Sompo_JaponField = value;
                    this.RaisePropertyChanged("Sompo_Japon");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Sompo_Komisyon {
            get {
                return this.Sompo_KomisyonField;
            }
            set {
                if ((object.ReferenceEquals(this.Sompo_KomisyonField, value) != true)) {
                    this.Sompo_KomisyonField = value;
                    this.RaisePropertyChanged("Sompo_Komisyon");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SorgulatanAdiSoyadi {
            get {
                return this.SorgulatanAdiSoyadiField;
            }
            set {
                if ((object.ReferenceEquals(this.SorgulatanAdiSoyadiField, value) != true)) {
                    this.SorgulatanAdiSoyadiField = value;
                    this.RaisePropertyChanged("SorgulatanAdiSoyadi");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int SorgulatanUyeId {
            get {
                return this.SorgulatanUyeIdField;
            }
            set {
                if ((this.SorgulatanUyeIdField.Equals(value) != true)) {
                    this.SorgulatanUyeIdField = value;
                    this.RaisePropertyChanged("SorgulatanUyeId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SorgulayanAdiSoyadi {
            get {
                return this.SorgulayanAdiSoyadiField;
            }
            set {
                if ((object.ReferenceEquals(this.SorgulayanAdiSoyadiField, value) != true)) {
                    this.SorgulayanAdiSoyadiField = value;
                    this.RaisePropertyChanged("SorgulayanAdiSoyadi");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int SorgulayanUyeId {
            get {
                return this.SorgulayanUyeIdField;
            }
            set {
                if ((this.SorgulayanUyeIdField.Equals(value) != true)) {
                    this.SorgulayanUyeIdField = value;
                    this.RaisePropertyChanged("SorgulayanUyeId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SubeAdi {
            get {
                return this.SubeAdiField;
            }
            set {
                if ((object.ReferenceEquals(this.SubeAdiField, value) != true)) {
                    this.SubeAdiField = value;
                    this.RaisePropertyChanged("SubeAdi");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Tarih {
            get {
                return this.TarihField;
            }
            set {
                if ((object.ReferenceEquals(this.TarihField, value) != true)) {
                    this.TarihField = value;
                    this.RaisePropertyChanged("Tarih");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TescilTarihi {
            get {
                return this.TescilTarihiField;
            }
            set {
                if ((object.ReferenceEquals(this.TescilTarihiField, value) != true)) {
                    this.TescilTarihiField = value;
                    this.RaisePropertyChanged("TescilTarihi");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Ticaret_Sigorta {
            get {
                return this.Ticaret_SigortaField;
            }
            set {
                if ((object.ReferenceEquals(this.Ticaret_SigortaField, value) != true)) {
                    this.Ticaret_SigortaField = value;
                    this.RaisePropertyChanged("Ticaret_Sigorta");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Tipi {
            get {
                return this.TipiField;
            }
            set {
                if ((object.ReferenceEquals(this.TipiField, value) != true)) {
                    this.TipiField = value;
                    this.RaisePropertyChanged("Tipi");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Tramer {
            get {
                return this.TramerField;
            }
            set {
                if ((object.ReferenceEquals(this.TramerField, value) != true)) {
                    this.TramerField = value;
                    this.RaisePropertyChanged("Tramer");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Turk_Nippon_Komisyon {
            get {
                return this.Turk_Nippon_KomisyonField;
            }
            set {
                if ((object.ReferenceEquals(this.Turk_Nippon_KomisyonField, value) != true)) {
                    this.Turk_Nippon_KomisyonField = value;
                    this.RaisePropertyChanged("Turk_Nippon_Komisyon");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Turk_Nippon_Sigorta {
            get {
                return this.Turk_Nippon_SigortaField;
            }
            set {
                if ((object.ReferenceEquals(this.Turk_Nippon_SigortaField, value) != true)) {
                    this.Turk_Nippon_SigortaField = value;
                    this.RaisePropertyChanged("Turk_Nippon_Sigorta");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Turkland_Komisyon {
            get {
                return this.Turkland_KomisyonField;
            }
            set {
                if ((object.ReferenceEquals(this.Turkland_KomisyonField, value) != true)) {
                    this.Turkland_KomisyonField = value;
                    this.RaisePropertyChanged("Turkland_Komisyon");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Turkland_Sigorta {
            get {
                return this.Turkland_SigortaField;
            }
            set {
                if ((object.ReferenceEquals(this.Turkland_SigortaField, value) != true)) {
                    this.Turkland_SigortaField = value;
                    this.RaisePropertyChanged("Turkland_Sigorta");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool WebSorgusumu {
            get {
                return this.WebSorgusumuField;
            }
            set {
                if ((this.WebSorgusumuField.Equals(value) != true)) {
                    this.WebSorgusumuField = value;
                    this.RaisePropertyChanged("WebSorgusumu");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Yapi_Kredi_Sigorta {
            get {
                return this.Yapi_Kredi_SigortaField;
            }
            set {
                if ((object.ReferenceEquals(this.Yapi_Kredi_SigortaField, value) != true)) {
                    this.Yapi_Kredi_SigortaField = value;
                    this.RaisePropertyChanged("Yapi_Kredi_Sigorta");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Zaman {
            get {
                return this.ZamanField;
            }
            set {
                if ((object.ReferenceEquals(this.ZamanField, value) != true)) {
                    this.ZamanField = value;
                    this.RaisePropertyChanged("Zaman");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Ziraat_Sigorta {
            get {
                return this.Ziraat_SigortaField;
            }
            set {
                if ((object.ReferenceEquals(this.Ziraat_SigortaField, value) != true)) {
                    this.Ziraat_SigortaField = value;
                    this.RaisePropertyChanged("Ziraat_Sigorta");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Zurich_Komisyon {
            get {
                return this.Zurich_KomisyonField;
            }
            set {
                if ((object.ReferenceEquals(this.Zurich_KomisyonField, value) != true)) {
                    this.Zurich_KomisyonField = value;
                    this.RaisePropertyChanged("Zurich_Komisyon");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Zurich_Sigorta {
            get {
                return this.Zurich_SigortaField;
            }
            set {
                if ((object.ReferenceEquals(this.Zurich_SigortaField, value) != true)) {
                    this.Zurich_SigortaField = value;
                    this.RaisePropertyChanged("Zurich_Sigorta");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
