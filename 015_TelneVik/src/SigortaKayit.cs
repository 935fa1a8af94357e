#region using

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.Serialization;

#endregion

namespace TelneVik
{
    /// <summary>
    /// Wraps a raw window handle so it can be passed where Windows Forms expects an IWin32Window
    /// owner, such as a dialog parent.
    /// </summary>
    class MyWinApiWindow : IWin32Window
    {
        private IntPtr theHandle;

        public MyWinApiWindow( IntPtr aHandle ) { theHandle = aHandle; }

        /// <summary>
        /// Handle is implemented explicitly, so it is reachable only through the IWin32Window
        /// interface.
        /// </summary>
        IntPtr IWin32Window.Handle { get { return theHandle; } }
    }

    /// <summary>
    /// With DataContract, only members marked DataMember go over the wire. The computed properties
    /// below are therefore never serialized and are rebuilt from the stored fields.
    /// </summary>
    [Serializable]
    [DataContract]
	public class SigortaKayit
	{
        #region Sigorta
		[DataMember]
        public DateTime BaslangicTarihi { get; set; }
		[DataMember]
        public DateTime BitisTarihi { get; set; }
        #endregion

        #region Sigortalı
        [DataMember]
        public string TcKimlikNo { get; set; }
        [DataMember]
        public string VergiNo { get; set; }		
		[DataMember]
        public SigortaliTuru Tur { get; set; }
		[DataMember]
        public string[] Plaka { get; set; }
		[DataMember]
        public string AbsisNo { get; set; }
		[DataMember]
        public string RuhsatSeriNo { get; set; }
		[DataMember]
        public string Adi { get; set; }
		[DataMember]
        public string SoyAdi { get; set; }
		[DataMember]
        public string BabaAdi { get; set; }
		[DataMember]
        public string DogumYeri { get; set; }
		[DataMember]
        public Cinsiyet Cinsiyeti { get; set; }
		[DataMember]
        public DateTime DogumTarihi { get; set; }
		[DataMember]
        public string Email { get; set; }
		[DataMember]
        public string GSMNo { get; set; }
		[DataMember]
        public string Tel { get; set; }
		[DataMember]
        public string Faks { get; set; }
		[DataMember]
        public string YasadigiIl { get; set; }
		[DataMember]
        public string YasadigiIlce { get; set; }
        [DataMember]
        public string OncekiSigortaSirketiKodu { get; set; }
        [DataMember]
        public string OncekiSigortaSirketiAdi { get; set; }
        [DataMember]
        public string OncekiAcentaKodu { get; set; }
        [DataMember]
        public string OncekiPoliceKodu { get; set; }
        [DataMember]
        public string OncekiYenilemeSayisi { get; set; }
        #endregion

        #region Adreş
		[DataMember]
        public string RuhsatIl { get; set; }
		[DataMember]
        public string RuhsatIlce { get; set; }
		[DataMember]
        public string RuhsatIlceKodu { get; set; }
		[DataMember]
        public string RuhsatIlIlce { get; set; }
        #endregion

        #region Marka ve Arac Bilgileri
        [DataMember]
        public string Cinsi { get; set; }
        [DataMember]
        public string CinsKodu { get; set; }
        [DataMember]
        public string Markasi { get; set; }
        [DataMember]
        public string MarkaKodu { get; set; }
        [DataMember]
        public string Tipi { get; set; }
        [DataMember]
        public string TipKodu { get; set; }
		[DataMember]
        public int Modeli { get; set; }
		[DataMember]
        public DateTime TescilTarihi { get; set; }
		[DataMember]
        public string MotorNo { get; set; }
		[DataMember]
        public string SasiNo { get; set; }
		[DataMember]
        public string YolcuSayisi { get; set; }
		[DataMember]
        public string YukKapasitesi { get; set; }
		[DataMember]
        public string KullanimAmaci { get; set; }
		[DataMember]
        public string HasarsizlikKademesi { get; set; }
		[DataMember]
        public string HasarsizlikIndirimYuzdesi { get; set; }
		[DataMember]
        public string HasarDurumu { get; set; }
		[DataMember]
        public string YeniHasarsizlikKademesi { get; set; }
        #endregion

        #region Teklif Bilgileri
		[DataMember]
        public TrafikFiyat TrafikFiyati { get; set; }
		/// <summary>
		/// The comprehensive price reuses the TrafikFiyat type. The constructor creates a separate
		/// instance for it.
		/// </summary>
		[DataMember]
        public TrafikFiyat KaskoFiyati { get; set; }
		[DataMember]
        public string Durum { get; set; }
        #endregion

        [DataMember]
		public bool OtoSorguyaMusait { get; set; }
        [DataMember]
        public string SorguZamani { get; set; }
        [DataMember]
        public bool WebSorgusumu { get; set; }
        [DataMember]
        public Int32 SorgulayanUyeId { get; set; }
        [DataMember]
        public string SorgulayanUye { get; set; }
        [DataMember]
        public string SorgulayanUyeEposta { get; set; }
        [DataMember]
        public Int32 SorgulayanSubeId { get; set; }
        [DataMember]
        public string SorgulayanSube { get; set; }
        [DataMember]
        public Int32 SorgulayanFirmaId { get; set; }
        [DataMember]
        public string SorgulayanFirma { get; set; }
        [DataMember]
        public string SorgulamayaBakan { get; set; }
        [DataMember]
        public bool OncekiPoliceBilgileriniKullan { get; set; }
        [DataMember]
        public string SorgulanacakSirketler { get; set; }
        [DataMember]
        public string EkstraNot { get; set; }
        [DataMember]
        public Dictionary<string, KaskoOnBilgi> KaskoBilgileri { get; set; }

        /// <summary>
        /// These defaults apply only to objects built in code. DataContractSerializer does not run
        /// constructors when deserializing, so members missing from the incoming data stay null or
        /// default.
        /// </summary>
        public SigortaKayit()
        {
            // Three plate slots are created, and YeniKayitmi reads the second one.
            Plaka = new string[3];
            TrafikFiyati = new TrafikFiyat();
            KaskoFiyati = new TrafikFiyat();
            KaskoBilgileri = new Dictionary<string, KaskoOnBilgi>();
            // The current time is only a starting value until a real date is assigned.
            DogumTarihi = DateTime.Now;
            TescilTarihi = DateTime.Now;
            // Durum starts empty rather than null, so string checks on it need no null guard.
            Durum = string.Empty;
        }

        #region Ek Property'ler

        public string PlakaFull
        {
            get
            {
                // Joins the plate segments with no separator, so { "34", "AB", "123" } gives
                // "34AB123". Null segments add nothing, but a null Plaka array throws.
                return string.Join("", Plaka.ToArray());
            }
        }
        public bool YeniSatismi
        {
            get
            {
                // A null AbsisNo is not equal to string.Empty, so it also makes this true.
                // RuhsatSeriNo must be non-null when AbsisNo is empty.
                return AbsisNo != string.Empty || RuhsatSeriNo.StartsWith("-");
            }
        }
        public bool YeniKayitmi
        {
            get
            {
                // Checks only the second plate segment. It is null-safe on the array itself.
                return (Plaka != null && Plaka.Length > 1 && (Plaka[1] == "YK" || Plaka[1] == "G"));
            }
        }
        public string RuhsatSeri
        {
            get
            {
                // Dashes are removed first, and the last six remaining characters form the serial
                // part. For example, "AB-123456" becomes "AB123456", giving "123456". Fewer than
                // six characters gives an empty string, and a null RuhsatSeriNo throws.
                return RuhsatSeriNo.Replace("-", "").Length >= 6 ? RuhsatSeriNo.Replace("-", "").Substring(RuhsatSeriNo.Replace("-", "").Length - 6) : string.Empty;
            }
        }
        public string RuhsatHarf
        {
            get
            {
                // Returns everything before the six-character serial in the dash-stripped text.
                // For example, "AB-123456" gives "AB". A value of exactly six characters gives an
                // empty string.
                return RuhsatSeriNo.Replace("-", "").Length >= 6 ? RuhsatSeriNo.Replace("-", "").Substring(0, RuhsatSeriNo.Replace("-", "").Length - 6) : string.Empty;
            }
        }
        public string MarkaMetni
        {
            get
            {
                // Returns the trimmed text after the first dash, so "12 - FORD" gives "FORD". No
                // dash gives an empty string, and a null Markasi throws.
                return Markasi.IndexOf("-") != -1 ? Markasi.Substring(Markasi.IndexOf("-") + 1).Trim() : string.Empty;
            }
        }
        public string TipMetni
        {
            get
            {
                // Same rule as MarkaMetni, applied to Tipi.
                return Tipi.IndexOf("-") != -1 ? Tipi.Substring(Tipi.IndexOf("-") + 1).Trim() : string.Empty;
            }
        }

        #endregion

        #region Static Methods
        /// <summary>
        /// Maps an insurer display name to its company code as a three-character string. Names not
        /// listed here yield "000" rather than an error.
        /// </summary>
        public static string GetSigortaKodu(string adi)
        {
            var sigortaKodu = 0;
            // Matches the exact, case-sensitive display text, including Turkish dotted capitals
            // and trailing punctuation. Any other spelling, or null, falls through to 0.
            switch (adi)
            {
                case "AK SİGORTA":
                    // Convert.ToInt32 on an enum member returns its underlying numeric value.
                    sigortaKodu = Convert.ToInt32(SigortaSirketleri.Ak_Sigorta);
                    break;
                case "ALLİANZ SİGORTA A.Ş.":
                    sigortaKodu = Convert.ToInt32(SigortaSirketleri.Allianz_Sigorta);
                    break;
                case "ANADOLU SİGORTA":
                    sigortaKodu = Convert.ToInt32(SigortaSirketleri.Anadolu_Sigorta);
                    break;
                case "ANKARA SİGORTA":
                    sigortaKodu = Convert.ToInt32(SigortaSirketleri.Ankara_Sigorta);
                    break;
                case "AVIVA SİGORTA A.Ş.":
                    sigortaKodu = Convert.ToInt32(SigortaSirketleri.Aviva_Sigorta);
                    break;
                case "AXA SİGORTA A.Ş":
                    sigortaKodu = Convert.ToInt32(SigortaSirketleri.Axa_Sigorta);
                    break;
                case "CHARTIS SIGORTA A.Ş":
                // The dotless and dotted "I" spellings are listed separately because the match is
                // exact. All four names share one code.
                case "CHARTIS SİGORTA A.Ş":
                case "AIG SIGORTA A.Ş":
                case "AIG SİGORTA A.Ş":
                    sigortaKodu = Convert.ToInt32(SigortaSirketleri.AIG_Sigorta);
                    break;
                case "DEMİR SİG. A.Ş.":
                    sigortaKodu = Convert.ToInt32(SigortaSirketleri.Demir_Sigorta);
                    break;
                case "S.S.DOĞA SİGORTA KOOPERATİFİ":
                    sigortaKodu = Convert.ToInt32(SigortaSirketleri.Doga_Sigorta);
                    break;
                case "DUBAI GROUP":
                    sigortaKodu = Convert.ToInt32(SigortaSirketleri.Dubai_Sigorta);
                    break;
                case "ERGO SİGORTA A.Ş.":
                    sigortaKodu = Convert.ToInt32(SigortaSirketleri.Ergo_Sigorta);
                    break;
                case "EUREKO SİGORTA A.Ş.":
                    sigortaKodu = Convert.ToInt32(SigortaSirketleri.Eureko_Sigorta);
                    break;
                case "EURO SİGORTA A.Ş.":
                    sigortaKodu = Convert.ToInt32(SigortaSirketleri.Euro_Sigorta);
                    break;
                case "SOMPO JAPON SİGORTA":
                case "FİBA SİGORTA":
                    sigortaKodu = Convert.ToInt32(SigortaSirketleri.Sompo_Japon);
                    break;
                case "GENERALI SİGORTA YURTİÇİ":
                    sigortaKodu = Convert.ToInt32(SigortaSirketleri.Generali_Sigorta);
                    break;
                case "GROUPAMA SİGORTA A.Ş.":
                    sigortaKodu = Convert.ToInt32(SigortaSirketleri.Groupama_Sigorta);
                    break;
                case "GÜNEŞ SİGORTA":
                    sigortaKodu = Convert.ToInt32(SigortaSirketleri.Gunes_Sigorta);
                    break;
                case "HALK SİGORTA":
                    sigortaKodu = Convert.ToInt32(SigortaSirketleri.Halk_Sigorta);
                    break;
                case "HDI SİGORTA A.Ş.":
                    sigortaKodu = Convert.ToInt32(SigortaSirketleri.HDI_Sigorta);
                    break;
                case "HÜR SİGORTA":
                    sigortaKodu = Convert.ToInt32(SigortaSirketleri.Hur_Sigorta);
                    break;
                case "IŞIK SİGORTA":
                    sigortaKodu = Convert.ToInt32(SigortaSirketleri.Isik_Sigorta);
                    break;
                case "S.S.KORU SİGORTA KOOPERATİFİ":
                    sigortaKodu = Convert.ToInt32(SigortaSirketleri.Koru_Sigorta);
                    break;
                case "LİBERTY SİGORTA":
                    sigortaKodu = Convert.ToInt32(SigortaSirketleri.Liberty_Sigorta);
                    break;
                case "MAPFRE GENEL SİGORTA":
                    sigortaKodu = Convert.ToInt32(SigortaSirketleri.Mapfre_Sigorta);
                    break;
                case "NEOVA SİGORTA A.Ş.":
                    sigortaKodu = Convert.ToInt32(SigortaSirketleri.Neova_Sigorta);
                    break;
                case "ORIENT SİGORTA ANONİM ŞİRKETİ":
                    sigortaKodu = Convert.ToInt32(SigortaSirketleri.Orient_Sigorta);
                    break;
                case "RAY SİGORTA A.Ş.":
                    sigortaKodu = Convert.ToInt32(SigortaSirketleri.Ray_Sigorta);
                    break;
                case "ŞEKER SİGORTA A.Ş.":
                    sigortaKodu = Convert.ToInt32(SigortaSirketleri.SBN_Sigorta);
                    break;
                case "TİCARET SİGORTA":
                    sigortaKodu = Convert.ToInt32(SigortaSirketleri.Ticaret_Sigorta);
                    break;
                case "TÜRK NİPPON SİGORTA":
                    sigortaKodu = Convert.ToInt32(SigortaSirketleri.Turk_Nippon_Sigorta);
                    break;
                case "YAPI KREDİ SİGORTA A.Ş.":
                    sigortaKodu = Convert.ToInt32(SigortaSirketleri.Yapi_Kredi_Sigorta);
                    break;
                case "ZİRAAT SİGORTA A.Ş.":
                    sigortaKodu = Convert.ToInt32(SigortaSirketleri.Ziraat_Sigorta);
                    break;
                case "BAŞAK GROUPAMA SİGORTA A.Ş.":
                    sigortaKodu = Convert.ToInt32(SigortaSirketleri.Groupama_Sigorta);
                    break;
                case "BİRLİK SİGORTA A.Ş.":
                    sigortaKodu = Convert.ToInt32(SigortaSirketleri.Halk_Sigorta);
                    break;
                case "TEB SİGORTA A.Ş.":
                case "ZURICH SİGORTA A.Ş.":
                    sigortaKodu = Convert.ToInt32(SigortaSirketleri.Zurich_Sigorta);
                    break;
            }

            // Pads the code to three digits by prefixing zeros and keeping the last three
            // characters. For example, 4 becomes "004" and 12 becomes "012". An unmatched name
            // leaves 0, giving "000". A code of 1000 or more keeps only its last three digits.
            string result = "00" + sigortaKodu.ToString();
            result = result.Substring(result.Length - 3);

            return result;
        }
        #endregion
    }
}
