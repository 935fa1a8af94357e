namespace TelneVik.WCFService
{
    using System.Runtime.Serialization;
    using System;


    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="IstatistikWebQuery", Namespace="http://schemas.datacontract.org/2004/07/TelneVik")]
    [System.SerializableAttribute()]
    public partial class IstatistikWebQuery : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AdiSoyadiField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FirmaAdiField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int MiktarField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int PolicelestirmeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SorguTarihiField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SubesiField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal YuzdeField;
        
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
        public string AdiSoyadi {
            get {
                return this.AdiSoyadiField;
            }
            set {
                if ((object.ReferenceEquals(this.AdiSoyadiField, value) != true)) {
                    this.AdiSoyadiField = value;
                    this.RaisePropertyChanged("AdiSoyadi");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FirmaAdi {
            get {
                return this.FirmaAdiField;
            }
            set {
                if ((object.ReferenceEquals(this.FirmaAdiField, value) != true)) {
                    this.FirmaAdiField = value;
                    this.RaisePropertyChanged("FirmaAdi");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Id {
            get {
                return this.IdField;
            }
            set {
                if ((this.IdField.Equals(value) != true)) {
                    this.IdField = value;
                    this.RaisePropertyChanged("Id");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Miktar {
            get {
                return this.MiktarField;
            }
            set {
                if ((this.MiktarField.Equals(value) != true)) {
                    this.MiktarField = value;
                    this.RaisePropertyChanged("Miktar");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Policelestirme {
            get {
                return this.PolicelestirmeField;
            }
            set {
                if ((this.PolicelestirmeField.Equals(value) != true)) {
                    this.PolicelestirmeField = value;
                    this.RaisePropertyChanged("Policelestirme");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SorguTarihi {
            get {
                return this.SorguTarihiField;
            }
            set {
                if ((object.ReferenceEquals(this.SorguTarihiField, value) != true)) {
                    this.SorguTarihiField = value;
                    this.RaisePropertyChanged("SorguTarihi");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Subesi {
            get {
                return this.SubesiField;
            }
            set {
                if ((object.ReferenceEquals(this.SubesiField, value) != true)) {
                    this.SubesiField = value;
                    this.RaisePropertyChanged("Subesi");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal Yuzde {
            get {
                return this.YuzdeField;
            }
            set {
                if ((this.YuzdeField.Equals(value) != true)) {
                    this.YuzdeField = value;
                    this.RaisePropertyChanged("Yuzde");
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
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="QueryDataWebSorgusuHata", Namespace="http://schemas.datacontract.org/2004/07/TelneVik")]
    [System.SerializableAttribute()]
    public partial class QueryDataWebSorgusuHata : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int CountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private WebSorgusuHataQuery[] DataField;
        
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
        public int Count {
            get {
                return this.CountField;
            }
            set {
                if ((this.CountField.Equals(value) != true)) {
                    this.CountField = value;
                    this.RaisePropertyChanged("Count");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public WebSorgusuHataQuery[] Data {
            get {
                return this.DataField;
            }
            set {
                if ((object.ReferenceEquals(this.DataField, value) != true)) {
                    this.DataField = value;
                    this.RaisePropertyChanged("Data");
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
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="WebSorgusuHataQuery", Namespace="http://schemas.datacontract.org/2004/07/TelneVik")]
    [System.SerializableAttribute()]
    public partial class WebSorgusuHataQuery : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string AracSahibiTcVergiNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BakilmaZamaniField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BelgeAsbisNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CinsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CinsKoduField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string GonderimZamaniField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string HataAciklamaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string HataIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool HataVarField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string HavuzSirasiField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string KoltukNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MarkaKoduField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ModeliField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MotorNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PlakaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SasiNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int SigortaQueryIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SorgulatanAdiSoyadiField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int SorgulatanUyeIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SorgulayanAdiSoyadiField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int SorgulayanUyeIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TahminiBeklemeSuresiField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TescilTarihiField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TipKoduField;
        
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
        public string BakilmaZamani {
            get {
                return this.BakilmaZamaniField;
            }
            set {
                if ((object.ReferenceEquals(this.BakilmaZamaniField, value) != true)) {
                    this.BakilmaZamaniField = value;
                    this.RaisePropertyChanged("BakilmaZamani");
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
        public string Cins {
            get {
                return this.CinsField;
            }
            set {
                if ((object.ReferenceEquals(this.CinsField, value) != true)) {
                    this.CinsField = value;
                    this.RaisePropertyChanged("Cins");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CinsKodu {
            get {
                return this.CinsKoduField;
            }
            set {
                if ((object.ReferenceEquals(this.CinsKoduField, value) != true)) {
                    this.CinsKoduField = value;
                    this.RaisePropertyChanged("CinsKodu");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string GonderimZamani {
            get {
                return this.GonderimZamaniField;
            }
            set {
                if ((object.ReferenceEquals(this.GonderimZamaniField, value) != true)) {
                    this.GonderimZamaniField = value;
                    this.RaisePropertyChanged("GonderimZamani");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string HataAciklama {
            get {
                return this.HataAciklamaField;
            }
            set {
                if ((object.ReferenceEquals(this.HataAciklamaField, value) != true)) {
                    this.HataAciklamaField = value;
                    this.RaisePropertyChanged("HataAciklama");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string HataId {
            get {
                return this.HataIdField;
            }
            set {
                if ((object.ReferenceEquals(this.HataIdField, value) != true)) {
                    this.HataIdField = value;
                    this.RaisePropertyChanged("HataId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool HataVar {
            get {
                return this.HataVarField;
            }
            set {
                if ((this.HataVarField.Equals(value) != true)) {
                    this.HataVarField = value;
                    this.RaisePropertyChanged("HataVar");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string HavuzSirasi {
            get {
                return this.HavuzSirasiField;
            }
            set {
                if ((object.ReferenceEquals(this.HavuzSirasiField, value) != true)) {
                    this.HavuzSirasiField = value;
                    this.RaisePropertyChanged("HavuzSirasi");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string KoltukNo {
            get {
                return this.KoltukNoField;
            }
            set {
                if ((object.ReferenceEquals(this.KoltukNoField, value) != true)) {
                    this.KoltukNoField = value;
                    this.RaisePropertyChanged("KoltukNo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MarkaKodu {
            get {
                return this.MarkaKoduField;
            }
            set {
                if ((object.ReferenceEquals(this.MarkaKoduField, value) != true)) {
                    this.MarkaKoduField = value;
                    this.RaisePropertyChanged("MarkaKodu");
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
        public string MotorNo {
            get {
                return this.MotorNoField;
            }
            set {
                if ((object.ReferenceEquals(this.MotorNoField, value) != true)) {
                    this.MotorNoField = value;
                    this.RaisePropertyChanged("MotorNo");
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
        public string SasiNo {
            get {
                return this.SasiNoField;
            }
            set {
                if ((object.ReferenceEquals(this.SasiNoField, value) != true)) {
                    this.SasiNoField = value;
                    this.RaisePropertyChanged("SasiNo");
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
        public string TahminiBeklemeSuresi {
            get {
                return this.TahminiBeklemeSuresiField;
            }
            set {
                if ((object.ReferenceEquals(this.TahminiBeklemeSuresiField, value) != true)) {
                    this.TahminiBeklemeSuresiField = value;
                    this.RaisePropertyChanged("TahminiBeklemeSuresi");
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
        public string TipKodu {
            get {
                return this.TipKoduField;
            }
            set {
                if ((object.ReferenceEquals(this.TipKoduField, value) != true)) {
                    this.TipKoduField = value;
                    this.RaisePropertyChanged("TipKodu");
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
