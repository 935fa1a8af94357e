#pragma warning disable 1591

namespace TelneVik.WCFService {
    
    
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="KullaniciArgeQuery", Namespace="http://schemas.datacontract.org/2004/07/TelneVik")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class KullaniciArgeQuery : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string adiSoyadiField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string aracSahibiTcVergiNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string eklenmeTarihiField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string gsmNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string gsmSifreField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int idField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ipAdresiField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string sirketIsminiDuzgunGorsunField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string sonGirisTarihiField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int uyeIdField;
        
        [System.ComponentModel.BrowsableAttribute(false)]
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
                return this.adiSoyadiField;
            }
            set {
                if (!object.ReferenceEquals(this.adiSoyadiField, value)) {
                    this.adiSoyadiField = value;
                    this.RaisePropertyChanged("AdiSoyadi");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AracSahibiTcVergiNo {
            get {
                return this.aracSahibiTcVergiNoField;
            }
            set {
                if (!object.ReferenceEquals(this.aracSahibiTcVergiNoField, value)) {
                    this.aracSahibiTcVergiNoField = value;
                    this.RaisePropertyChanged("AracSahibiTcVergiNo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string EklenmeTarihi {
            get {
                return this.eklenmeTarihiField;
            }
            set {
                if (!object.ReferenceEquals(this.eklenmeTarihiField, value)) {
                    this.eklenmeTarihiField = value;
                    this.RaisePropertyChanged("EklenmeTarihi");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string GsmNo {
            get {
                return this.gsmNoField;
            }
            set {
                if (!object.ReferenceEquals(this.gsmNoField, value)) {
                    this.gsmNoField = value;
                    this.RaisePropertyChanged("GsmNo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string GsmSifre {
            get {
                return this.gsmSifreField;
            }
            set {
                if (!object.ReferenceEquals(this.gsmSifreField, value)) {
                    this.gsmSifreField = value;
                    this.RaisePropertyChanged("GsmSifre");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Id {
            get {
                return this.idField;
            }
            set {
                if (!this.idField.Equals(value)) {
                    this.idField = value;
                    this.RaisePropertyChanged("Id");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IpAdresi {
            get {
                return this.ipAdresiField;
            }
            set {
                if (!object.ReferenceEquals(this.ipAdresiField, value)) {
                    this.ipAdresiField = value;
                    this.RaisePropertyChanged("IpAdresi");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SirketIsminiDuzgunGorsun {
            get {
                return this.sirketIsminiDuzgunGorsunField;
            }
            set {
                if (!object.ReferenceEquals(this.sirketIsminiDuzgunGorsunField, value)) {
                    this.sirketIsminiDuzgunGorsunField = value;
                    this.RaisePropertyChanged("SirketIsminiDuzgunGorsun");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SonGirisTarihi {
            get {
                return this.sonGirisTarihiField;
            }
            set {
                if (!object.ReferenceEquals(this.sonGirisTarihiField, value)) {
                    this.sonGirisTarihiField = value;
                    this.RaisePropertyChanged("SonGirisTarihi");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int UyeId {
            get {
                return this.uyeIdField;
            }
            set {
                if (!this.uyeIdField.Equals(value)) {
                    this.uyeIdField = value;
                    this.RaisePropertyChanged("UyeId");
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
    
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="QueryDataCapraz", Namespace="http://schemas.datacontract.org/2004/07/TelneVik")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class QueryDataCapraz : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int countField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private CaprazQuery[] dataField;
        
        [System.ComponentModel.BrowsableAttribute(false)]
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
                return this.countField;
            }
            set {
                if (!this.countField.Equals(value)) {
                    this.countField = value;
                    this.RaisePropertyChanged("Count");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public CaprazQuery[] Data {
            get {
                return this.dataField;
            }
            set {
                if (!object.ReferenceEquals(this.dataField, value)) {
                    this.dataField = value;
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
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="CaprazQuery", Namespace="http://schemas.datacontract.org/2004/07/TelneVik")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class CaprazQuery : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string acenteNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string basamakField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string baslangicTarihiField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string bitisTarihiField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string cinsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string cinsKoduField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string hasarDurumuField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int idField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string islemTarihiField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string kalanGunField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string kaskoDegeriField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string kayitTarihiField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string markaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string markaKoduField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int modeliField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string notField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string plakaField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string policeNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string sigortaSirketiField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string sigortaSirketiKoduField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string sigortaliAdiField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string sorguPlakasiField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string sorgulayanAdiSoyadiField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string subeAdiField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string tcVergiNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string tipField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string tipKoduField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string turField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string yenilemeNoField;
        
        [System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string AcenteNo {
            get {
                return this.acenteNoField;
            }
            set {
                if (!object.ReferenceEquals(this.acenteNoField, value)) {
                    this.acenteNoField = value;
                    this.RaisePropertyChanged("AcenteNo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Basamak {
            get {
                return this.basamakField;
            }
            set {
                if (!object.ReferenceEquals(this.basamakField, value)) {
                    this.basamakField = value;
                    this.RaisePropertyChanged("Basamak");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BaslangicTarihi {
            get {
                return this.baslangicTarihiField;
            }
            set {
                if (!object.ReferenceEquals(this.baslangicTarihiField, value)) {
                    this.baslangicTarihiField = value;
                    this.RaisePropertyChanged("BaslangicTarihi");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string BitisTarihi {
            get {
                return this.bitisTarihiField;
            }
            set {
                if (!object.ReferenceEquals(this.bitisTarihiField, value)) {
                    this.bitisTarihiField = value;
                    this.RaisePropertyChanged("BitisTarihi");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Cins {
            get {
                return this.cinsField;
            }
            set {
                if (!object.ReferenceEquals(this.cinsField, value)) {
                    this.cinsField = value;
                    this.RaisePropertyChanged("Cins");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CinsKodu {
            get {
                return this.cinsKoduField;
            }
            set {
                if (!object.ReferenceEquals(this.cinsKoduField, value)) {
                    this.cinsKoduField = value;
                    this.RaisePropertyChanged("CinsKodu");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string HasarDurumu {
            get {
                return this.hasarDurumuField;
            }
            set {
                if (!object.ReferenceEquals(this.hasarDurumuField, value)) {
                    this.hasarDurumuField = value;
                    this.RaisePropertyChanged("HasarDurumu");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Id {
            get {
                return this.idField;
            }
            set {
                if (!this.idField.Equals(value)) {
                    this.idField = value;
                    this.RaisePropertyChanged("Id");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IslemTarihi {
            get {
                return this.islemTarihiField;
            }
            set {
                if (!object.ReferenceEquals(this.islemTarihiField, value)) {
                    this.islemTarihiField = value;
                    this.RaisePropertyChanged("IslemTarihi");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string KalanGun {
            get {
                return this.kalanGunField;
            }
            set {
                if (!object.ReferenceEquals(this.kalanGunField, value)) {
                    this.kalanGunField = value;
                    this.RaisePropertyChanged("KalanGun");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string KaskoDegeri {
            get {
                return this.kaskoDegeriField;
            }
            set {
                if (!object.ReferenceEquals(this.kaskoDegeriField, value)) {
                    this.kaskoDegeriField = value;
                    this.RaisePropertyChanged("KaskoDegeri");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string KayitTarihi {
            get {
                return this.kayitTarihiField;
            }
            set {
                if (!object.ReferenceEquals(this.kayitTarihiField, value)) {
                    this.kayitTarihiField = value;
                    this.RaisePropertyChanged("KayitTarihi");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Marka {
            get {
                return this.markaField;
            }
            set {
                if (!object.ReferenceEquals(this.markaField, value)) {
                    this.markaField = value;
                    this.RaisePropertyChanged("Marka");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MarkaKodu {
            get {
                return this.markaKoduField;
            }
            set {
                if (!object.ReferenceEquals(this.markaKoduField, value)) {
                    this.markaKoduField = value;
                    this.RaisePropertyChanged("MarkaKodu");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Modeli {
            get {
                return this.modeliField;
            }
            set {
                if (!this.modeliField.Equals(value)) {
                    this.modeliField = value;
                    this.RaisePropertyChanged("Modeli");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Not {
            get {
                return this.notField;
            }
            set {
                if (!object.ReferenceEquals(this.notField, value)) {
                    this.notField = value;
                    this.RaisePropertyChanged("Not");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Plaka {
            get {
                return this.plakaField;
            }
            set {
                if (!object.ReferenceEquals(this.plakaField, value)) {
                    this.plakaField = value;
                    this.RaisePropertyChanged("Plaka");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PoliceNo {
            get {
                return this.policeNoField;
            }
            set {
                if (!object.ReferenceEquals(this.policeNoField, value)) {
                    this.policeNoField = value;
                    this.RaisePropertyChanged("PoliceNo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SigortaSirketi {
            get {
                return this.sigortaSirketiField;
            }
            set {
                if (!object.ReferenceEquals(this.sigortaSirketiField, value)) {
                    this.sigortaSirketiField = value;
                    this.RaisePropertyChanged("SigortaSirketi");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SigortaSirketiKodu {
            get {
                return this.sigortaSirketiKoduField;
            }
            set {
                if (!object.ReferenceEquals(this.sigortaSirketiKoduField, value)) {
                    this.sigortaSirketiKoduField = value;
                    this.RaisePropertyChanged("SigortaSirketiKodu");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SigortaliAdi {
            get {
                return this.sigortaliAdiField;
            }
            set {
                if (!object.ReferenceEquals(this.sigortaliAdiField, value)) {
                    this.sigortaliAdiField = value;
                    this.RaisePropertyChanged("SigortaliAdi");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SorguPlakasi {
            get {
                return this.sorguPlakasiField;
            }
            set {
                if (!object.ReferenceEquals(this.sorguPlakasiField, value)) {
                    this.sorguPlakasiField = value;
                    this.RaisePropertyChanged("SorguPlakasi");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SorgulayanAdiSoyadi {
            get {
                return this.sorgulayanAdiSoyadiField;
            }
            set {
                if (!object.ReferenceEquals(this.sorgulayanAdiSoyadiField, value)) {
                    this.sorgulayanAdiSoyadiField = value;
                    this.RaisePropertyChanged("SorgulayanAdiSoyadi");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SubeAdi {
            get {
                return this.subeAdiField;
            }
            set {
                if (!object.ReferenceEquals(this.subeAdiField, value)) {
                    this.subeAdiField = value;
                    this.RaisePropertyChanged("SubeAdi");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TcVergiNo {
            get {
                return this.tcVergiNoField;
            }
            set {
                if (!object.ReferenceEquals(this.tcVergiNoField, value)) {
                    this.tcVergiNoField = value;
                    this.RaisePropertyChanged("TcVergiNo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Tip {
            get {
                return this.tipField;
            }
            set {
                if (!object.ReferenceEquals(this.tipField, value)) {
                    this.tipField = value;
                    this.RaisePropertyChanged("Tip");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TipKodu {
            get {
                return this.tipKoduField;
            }
            set {
                if (!object.ReferenceEquals(this.tipKoduField, value)) {
                    this.tipKoduField = value;
                    this.RaisePropertyChanged("TipKodu");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Tur {
            get {
                return this.turField;
            }
            set {
                if (!object.ReferenceEquals(this.turField, value)) {
                    this.turField = value;
                    this.RaisePropertyChanged("Tur");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string YenilemeNo {
            get {
                return this.yenilemeNoField;
            }
            set {
                if (!object.ReferenceEquals(this.yenilemeNoField, value)) {
                    this.yenilemeNoField = value;
                    this.RaisePropertyChanged("YenilemeNo");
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
    
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="QueryDataIstatistikWeb", Namespace="http://schemas.datacontract.org/2004/07/TelneVik")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class QueryDataIstatistikWeb : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int countField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private IstatistikWebQuery[] dataField;
        
        [System.ComponentModel.BrowsableAttribute(false)]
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
                return this.countField;
            }
            set {
                if (!this.countField.Equals(value)) {
                    this.countField = value;
                    this.RaisePropertyChanged("Count");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public IstatistikWebQuery[] Data {
            get {
                return this.dataField;
            }
            set {
                if (!object.ReferenceEquals(this.dataField, value)) {
                    this.dataField = value;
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
}

#pragma warning restore 1591
