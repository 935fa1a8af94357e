using System;
using System.Runtime.Serialization;

namespace TelneVik
{
    /// <summary>
    /// Whether the insured is a person (Turkish id number) or a company (tax number).
    /// </summary>
    [DataContract]
    public enum SigortaliTuru
    {
        [EnumMember]
        Sahis,
        [EnumMember]
        Tuzel
    }

    [DataContract]
    public enum Cinsiyet
    {
        [EnumMember]
        Erkek,
        [EnumMember]
        Kadin
    }

    /// <summary>
    /// The insurers, as TrafikFiyat names their prices. GetSigortaKodu turns one into its company
    /// code; the numbers here are the list's order, from 1, so that an unknown name (0) stays apart.
    /// </summary>
    public enum SigortaSirketleri
    {
        Ak_Sigorta = 1,
        AIG_Sigorta,
        Allianz_Sigorta,
        Anadolu_Sigorta,
        Ankara_Sigorta,
        Aviva_Sigorta,
        Axa_Sigorta,
        Demir_Sigorta,
        Doga_Sigorta,
        Dubai_Sigorta,
        Ergo_Sigorta,
        Eureko_Sigorta,
        Euro_Sigorta,
        Generali_Sigorta,
        Groupama_Sigorta,
        Gunes_Sigorta,
        Halk_Sigorta,
        HDI_Sigorta,
        Hur_Sigorta,
        Isik_Sigorta,
        Koru_Sigorta,
        Liberty_Sigorta,
        Mapfre_Sigorta,
        Neova_Sigorta,
        Orient_Sigorta,
        Ray_Sigorta,
        SBN_Sigorta,
        Sompo_Japon,
        Ticaret_Sigorta,
        Turk_Nippon_Sigorta,
        Yapi_Kredi_Sigorta,
        Ziraat_Sigorta,
        Zurich_Sigorta
    }

    /// <summary>
    /// The preliminary comprehensive-cover (kasko) details of one insurer, kept per insurer in
    /// SigortaKayit.KaskoBilgileri.
    /// </summary>
    [Serializable]
    [DataContract]
    public class KaskoOnBilgi
    {
    }
}
