/*
 * A serializable record for one insured party: identity, contact, vehicle registration,
 * previous-policy and no-claims data, and two price objects. Almost every member is a plain
 * property over a private field, with no validation, so values are stored exactly as assigned. The
 * constructor seeds the plate array, both price objects, two dates and the status, and leaves
 * every other field at its default. Three read-only properties are recomputed on each read from
 * the plate parts and the registration serial. The static name-to-code lookup uses no instance
 * state and can be called without a record.
 */
using System;
using System.Linq;

namespace TelneVik
{
    /// <summary>
    /// The attribute lets this type be used with .NET serialization; formatters that honour it
    /// write the private fields, so renaming a field changes the stored form.
    /// </summary>
    [Serializable]
    public class SigortaKayit3
    {
        /// <summary>
        /// The constructor does not touch the start and end dates, so both stay DateTime.MinValue
        /// until a caller sets them.
        /// </summary>
        private DateTime baslangicTarihi;

        public DateTime BaslangicTarihi
        {
            get { return baslangicTarihi; }
            set { baslangicTarihi = value; }
        }
        private DateTime bitisTarihi;

        public DateTime BitisTarihi
        {
            get { return bitisTarihi; }
            set { bitisTarihi = value; }
        }
        /// <summary>
        /// Identity numbers are kept as strings, so leading zeros survive and nothing checks their
        /// length or digits.
        /// </summary>
        private string tcKimlikNo;

        public string TcKimlikNo
        {
            get { return tcKimlikNo; }
            set { tcKimlikNo = value; }
        }
        private string vergiNo;

        public string VergiNo
        {
            get { return vergiNo; }
            set { vergiNo = value; }
        }

        private SigortaliTuru tur;
        public SigortaliTuru Tur
        {
            get { return tur; }
            set { tur = value; }
        }

        /// <summary>
        /// The constructor allocates three slots here. The setter swaps the whole array, so a
        /// caller may store any length. Storing null makes PlakaFull throw on its next read.
        /// </summary>
        private string[] plaka;

        public string[] Plaka
        {
            get { return plaka; }
            set { plaka = value; }
        }
        private string absisNo;

        public string AbsisNo
        {
            get { return absisNo; }
            set { absisNo = value; }
        }
        /// <summary>
        /// The constructor does not initialise this field, so it is null until set. RuhsatSeri and
        /// RuhsatHarf call Replace on it and throw NullReferenceException if they are read before
        /// then.
        /// </summary>
        private string ruhsatSeriNo;

        public string RuhsatSeriNo
        {
            get { return ruhsatSeriNo; }
            set { ruhsatSeriNo = value; }
        }
        private string adi;

        public string Adi
        {
            get { return adi; }
            set { adi = value; }
        }
        private string soyAdi;

        public string SoyAdi
        {
            get { return soyAdi; }
            set { soyAdi = value; }
        }
        private string babaAdi;

        public string BabaAdi
        {
            get { return babaAdi; }
            set { babaAdi = value; }
        }
        private string dogumYeri;

        public string DogumYeri
        {
            get { return dogumYeri; }
            set { dogumYeri = value; }
        }
        private Cinsiyet cinsiyeti;

        public Cinsiyet Cinsiyeti
        {
            get { return cinsiyeti; }
            set { cinsiyeti = value; }
        }
        /// <summary>
        /// Unlike the policy dates, this one is seeded with DateTime.Now in the constructor, so a
        /// new record shows the creation time rather than MinValue.
        /// </summary>
        private DateTime dogumTarihi;

        public DateTime DogumTarihi
        {
            get { return dogumTarihi; }
            set { dogumTarihi = value; }
        }
        private string email;

        public string Email
        {
            get { return email; }
            set { email = value; }
        }
        private string gSMNo;

        public string GSMNo
        {
            get { return gSMNo; }
            set { gSMNo = value; }
        }
        private string tel;

        public string Tel
        {
            get { return tel; }
            set { tel = value; }
        }
        private string faks;

        public string Faks
        {
            get { return faks; }
            set { faks = value; }
        }
        private string yasadigiIl;

        public string YasadigiIl
        {
            get { return yasadigiIl; }
            set { yasadigiIl = value; }
        }
        private string yasadigiIlce;

        public string YasadigiIlce
        {
            get { return yasadigiIlce; }
            set { yasadigiIlce = value; }
        }
        private string oncekiSigortaSirketiKodu;

        public string OncekiSigortaSirketiKodu
        {
            get { return oncekiSigortaSirketiKodu; }
            set { oncekiSigortaSirketiKodu = value; }
        }
        private string oncekiSigortaSirketiAdi;

        public string OncekiSigortaSirketiAdi
        {
            get { return oncekiSigortaSirketiAdi; }
            set { oncekiSigortaSirketiAdi = value; }
        }
        private string oncekiAcentaKodu;

        public string OncekiAcentaKodu
        {
            get { return oncekiAcentaKodu; }
            set { oncekiAcentaKodu = value; }
        }
        private string oncekiPoliceKodu;

        public string OncekiPoliceKodu
        {
            get { return oncekiPoliceKodu; }
            set { oncekiPoliceKodu = value; }
        }
        /// <summary>
        /// The renewal count is a string, so any arithmetic needs the caller to parse it first.
        /// </summary>
        private string oncekiYenilemeSayisi;

        public string OncekiYenilemeSayisi
        {
            get { return oncekiYenilemeSayisi; }
            set { oncekiYenilemeSayisi = value; }
        }
        private string ruhsatIl;

        public string RuhsatIl
        {
            get { return ruhsatIl; }
            set { ruhsatIl = value; }
        }
        private string ruhsatIlce;

        public string RuhsatIlce
        {
            get { return ruhsatIlce; }
            set { ruhsatIlce = value; }
        }
        private string ruhsatIlceKodu;

        public string RuhsatIlceKodu
        {
            get { return ruhsatIlceKodu; }
            set { ruhsatIlceKodu = value; }
        }
        private string ruhsatIlIlce;

        public string RuhsatIlIlce
        {
            get { return ruhsatIlIlce; }
            set { ruhsatIlIlce = value; }
        }

        private string cinsi;

        public string Cinsi
        {
            get { return cinsi; }
            set { cinsi = value; }
        }
        private string cinsKodu;

        public string CinsKodu
        {
            get { return cinsKodu; }
            set { cinsKodu = value; }
        }
        private string markasi;

        public string Markasi
        {
            get { return markasi; }
            set { markasi = value; }
        }
        private string markaKodu;

        public string MarkaKodu
        {
            get { return markaKodu; }
            set { markaKodu = value; }
        }
        private string tipi;

        public string Tipi
        {
            get { return tipi; }
            set { tipi = value; }
        }
        private string tipKodu;

        public string TipKodu
        {
            get { return tipKodu; }
            set { tipKodu = value; }
        }
        /// <summary>
        /// The model year is the only int among the vehicle fields and reads 0 until assigned.
        /// </summary>
        private int modeli;

        public int Modeli
        {
            get { return modeli; }
            set { modeli = value; }
        }
        /// <summary>
        /// Also seeded with DateTime.Now by the constructor.
        /// </summary>
        private DateTime tescilTarihi;

        public DateTime TescilTarihi
        {
            get { return tescilTarihi; }
            set { tescilTarihi = value; }
        }
        private string motorNo;

        public string MotorNo
        {
            get { return motorNo; }
            set { motorNo = value; }
        }
        private string sasiNo;

        public string SasiNo
        {
            get { return sasiNo; }
            set { sasiNo = value; }
        }
        /// <summary>
        /// Passenger count and load capacity are free-form strings and are not parsed here.
        /// </summary>
        private string yolcuSayisi;

        public string YolcuSayisi
        {
            get { return yolcuSayisi; }
            set { yolcuSayisi = value; }
        }
        private string yukKapasitesi;

        public string YukKapasitesi
        {
            get { return yukKapasitesi; }
            set { yukKapasitesi = value; }
        }
        private string kullanimAmaci;

        public string KullanimAmaci
        {
            get { return kullanimAmaci; }
            set { kullanimAmaci = value; }
        }
        /// <summary>
        /// The no-claims step, discount percentage, claim status and new step are plain strings;
        /// nothing in this class derives one from another.
        /// </summary>
        private string hasarsizlikKademesi;

        public string HasarsizlikKademesi
        {
            get { return hasarsizlikKademesi; }
            set { hasarsizlikKademesi = value; }
        }
        private string hasarsizlikIndirimYuzdesi;

        public string HasarsizlikIndirimYuzdesi
        {
            get { return hasarsizlikIndirimYuzdesi; }
            set { hasarsizlikIndirimYuzdesi = value; }
        }
        private string hasarDurumu;

        public string HasarDurumu
        {
            get { return hasarDurumu; }
            set { hasarDurumu = value; }
        }
        private string yeniHasarsizlikKademesi;

        public string YeniHasarsizlikKademesi
        {
            get { return yeniHasarsizlikKademesi; }
            set { yeniHasarsizlikKademesi = value; }
        }

        /// <summary>
        /// Both price fields share the TrafikFiyat type. The constructor gives each its own
        /// instance so changes to one do not show in the other. A setter can still make both point
        /// to the same object.
        /// </summary>
        private TrafikFiyat trafikFiyati;

        public TrafikFiyat TrafikFiyati
        {
            get { return trafikFiyati; }
            set { trafikFiyati = value; }
        }
        private TrafikFiyat kaskoFiyati;

        public TrafikFiyat KaskoFiyati
        {
            get { return kaskoFiyati; }
            set { kaskoFiyati = value; }
        }

        /// <summary>
        /// Starts as String.Empty rather than null, so a fresh record can be compared or trimmed
        /// without a null check.
        /// </summary>
        private string durum;

        public string Durum
        {
            get { return durum; }
            set { durum = value; }
        }
        /// <summary>
        /// Left at false until a caller opts the record in.
        /// </summary>
        private bool otoSorguyaMusait;

        public bool OtoSorguyaMusait
        {
            get { return otoSorguyaMusait; }
            set { otoSorguyaMusait = value; }
        }

        /// <summary>
        /// Fields are set through their properties. Any field not listed here keeps its default:
        /// null strings, MinValue dates, 0 for the model year, false for the flag and the zero
        /// value of each enum.
        /// </summary>
        public SigortaKayit3()
        {
            Plaka = new string[3];
            TrafikFiyati = new TrafikFiyat();
            KaskoFiyati = new TrafikFiyat();
            DogumTarihi = DateTime.Now;
            TescilTarihi = DateTime.Now;
            Durum = String.Empty;
        }

        /// <summary>
        /// Joins the plate parts with no separator, so {"34","ABC","123"} gives "34ABC123".
        /// String.Join treats null elements as empty, so a freshly constructed record yields "".
        /// </summary>
        public string PlakaFull
        {
            get { return String.Join("", Plaka.ToArray()); }
        }
        /// <summary>
        /// Removes hyphens, then returns the last six characters, or empty if fewer than six
        /// remain. "AB-123456" becomes "AB123456", whose length is 8, so Substring(2) returns
        /// "123456".
        /// </summary>
        public string RuhsatSeri
        {
            get { return RuhsatSeriNo.Replace("-", "").Length >= 6 ? RuhsatSeriNo.Replace("-", "").Substring(RuhsatSeriNo.Replace("-", "").Length - 6) : String.Empty; }
        }
        /// <summary>
        /// Complements RuhsatSeri: after hyphens are removed it returns everything before the last
        /// six characters. "AB-123456" gives "AB". Exactly six characters give "", and fewer than
        /// six also give "". Whenever the cleaned serial has six or more characters, RuhsatHarf +
        /// RuhsatSeri rebuilds it exactly.
        /// </summary>
        public string RuhsatHarf
        {
            get { return RuhsatSeriNo.Replace("-", "").Length >= 6 ? RuhsatSeriNo.Replace("-", "").Substring(0, RuhsatSeriNo.Replace("-", "").Length - 6) : String.Empty; }
        }

        /// <summary>
        /// Maps an insurer display name to a three-digit code string built from the underlying
        /// value of a SigortaSirketleri member.
        /// </summary>
        public static string GetSigortaKodu(string adi)
        {
            int kodu = 0;

            // A string switch compares ordinally and case-sensitively, so a name matches only if
            // its spelling, casing, dotted İ and trailing punctuation are exact. A null or unknown
            // name matches no case and leaves kodu at 0, which produces "000".
            switch (adi)
            {
                case "AK SİGORTA":
                    // Convert.ToInt32 on an enum value returns its underlying integer, which
                    // becomes the code below.
                    kodu = Convert.ToInt32(SigortaSirketleri.Ak_Sigorta);
                    break;
                case "ALLİANZ SİGORTA A.Ş.":
                    kodu = Convert.ToInt32(SigortaSirketleri.Allianz_Sigorta);
                    break;
                case "ANADOLU SİGORTA":
                    kodu = Convert.ToInt32(SigortaSirketleri.Anadolu_Sigorta);
                    break;
                case "ANKARA SİGORTA":
                    kodu = Convert.ToInt32(SigortaSirketleri.Ankara_Sigorta);
                    break;
                case "AVIVA SİGORTA A.Ş.":
                    kodu = Convert.ToInt32(SigortaSirketleri.Aviva_Sigorta);
                    break;
                case "AXA SİGORTA A.Ş":
                    kodu = Convert.ToInt32(SigortaSirketleri.Axa_Sigorta);
                    break;
                case "CHARTIS SIGORTA A.Ş":
                case "CHARTIS SİGORTA A.Ş":
                case "AIG SIGORTA A.Ş":
                case "AIG SİGORTA A.Ş":
                    kodu = Convert.ToInt32(SigortaSirketleri.AIG_Sigorta);
                    break;
                case "DEMİR SİG. A.Ş.":
                    kodu = Convert.ToInt32(SigortaSirketleri.Demir_Sigorta);
                    break;
                case "S.S.DOĞA SİGORTA KOOPERATİFİ":
                    kodu = Convert.ToInt32(SigortaSirketleri.Doga_Sigorta);
                    break;
                case "DUBAI GROUP":
                    kodu = Convert.ToInt32(SigortaSirketleri.Dubai_Sigorta);
                    break;
                case "ERGO SİGORTA A.Ş.":
                    kodu = Convert.ToInt32(SigortaSirketleri.Ergo_Sigorta);
                    break;
                case "EUREKO SİGORTA A.Ş.":
                    kodu = Convert.ToInt32(SigortaSirketleri.Eureko_Sigorta);
                    break;
                case "EURO SİGORTA A.Ş.":
                    kodu = Convert.ToInt32(SigortaSirketleri.Euro_Sigorta);
                    break;
                // These two names deliberately fall through to the same Sompo_Japon value.
                case "SOMPO JAPON SİGORTA":
                case "FİBA SİGORTA":
                    kodu = Convert.ToInt32(SigortaSirketleri.Sompo_Japon);
                    break;
                case "GENERALI SİGORTA YURTİÇİ":
                    kodu = Convert.ToInt32(SigortaSirketleri.Generali_Sigorta);
                    break;
                case "GROUPAMA SİGORTA A.Ş.":
                    kodu = Convert.ToInt32(SigortaSirketleri.Groupama_Sigorta);
                    break;
                case "GÜNEŞ SİGORTA":
                    kodu = Convert.ToInt32(SigortaSirketleri.Gunes_Sigorta);
                    break;
                case "HALK SİGORTA":
                    kodu = Convert.ToInt32(SigortaSirketleri.Halk_Sigorta);
                    break;
                case "HDI SİGORTA A.Ş.":
                    kodu = Convert.ToInt32(SigortaSirketleri.HDI_Sigorta);
                    break;
                case "HÜR SİGORTA":
                    kodu = Convert.ToInt32(SigortaSirketleri.Hur_Sigorta);
                    break;
                case "IŞIK SİGORTA":
                    kodu = Convert.ToInt32(SigortaSirketleri.Isik_Sigorta);
                    break;
                case "S.S.KORU SİGORTA KOOPERATİFİ":
                    kodu = Convert.ToInt32(SigortaSirketleri.Koru_Sigorta);
                    break;
                case "LİBERTY SİGORTA":
                    kodu = Convert.ToInt32(SigortaSirketleri.Liberty_Sigorta);
                    break;
                case "MAPFRE GENEL SİGORTA":
                    kodu = Convert.ToInt32(SigortaSirketleri.Mapfre_Sigorta);
                    break;
                case "NEOVA SİGORTA A.Ş.":
                    kodu = Convert.ToInt32(SigortaSirketleri.Neova_Sigorta);
                    break;
                case "ORIENT SİGORTA ANONİM ŞİRKETİ":
                    kodu = Convert.ToInt32(SigortaSirketleri.Orient_Sigorta);
                    break;
                case "RAY SİGORTA A.Ş.":
                    kodu = Convert.ToInt32(SigortaSirketleri.Ray_Sigorta);
                    break;
                // This name is matched to the SBN_Sigorta member, not to a member named after it.
                case "ŞEKER SİGORTA A.Ş.":
                    kodu = Convert.ToInt32(SigortaSirketleri.SBN_Sigorta);
                    break;
                // Both names fall through to the Zurich_Sigorta value.
                case "TEB SİGORTA A.Ş.":
                case "ZURICH SİGORTA A.Ş.":
                    kodu = Convert.ToInt32(SigortaSirketleri.Zurich_Sigorta);
                    break;
                case "TİCARET SİGORTA":
                    kodu = Convert.ToInt32(SigortaSirketleri.Ticaret_Sigorta);
                    break;
                case "TÜRK NİPPON SİGORTA":
                    kodu = Convert.ToInt32(SigortaSirketleri.Turk_Nippon_Sigorta);
                    break;
                case "YAPI KREDİ SİGORTA A.Ş.":
                    kodu = Convert.ToInt32(SigortaSirketleri.Yapi_Kredi_Sigorta);
                    break;
                case "ZİRAAT SİGORTA A.Ş.":
                    kodu = Convert.ToInt32(SigortaSirketleri.Ziraat_Sigorta);
                    break;
            }

            // Left-pads to three digits by prefixing two zeros and keeping the last three
            // characters. 5 gives "005" → "005", 42 gives "0042" → "042", 123 gives "00123" →
            // "123". A value of 1234 would give "001234" → "234", so only the last three digits
            // are kept.
            string ret = "00" + kodu.ToString();
            ret = ret.Substring(ret.Length - 3);
            return ret;
        }
    }
}
