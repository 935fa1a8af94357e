/*
 * Holds one string per named entry: a Tramer value plus thirty-three entries whose names mostly
 * end in Sigorta. Each entry is stored in a private field and exposed through a read-write
 * property that uses an underscore spelling. No validation, parsing or defaults happen here. Every
 * field starts as null until a caller assigns it, and each keeps whatever text the caller
 * supplies, so numeric or non-empty content is never enforced.
 */
using System;

namespace TelneVik
{
    /// <summary>
    /// Serializers that honor this attribute work on the private fields rather than the properties.
    /// Renaming a field can therefore change the serialized form even if the matching property name
    /// stays the same.
    /// </summary>
    [Serializable]
    public class TrafikFiyat
    {
        /// <summary>
        /// Tramer sits apart from the per-name fields below and is reached only through the Tramer
        /// property.
        /// </summary>
        private string tramer;
        /// <summary>
        /// Each field from here down to zurichSigorta backs exactly one property. A new entry needs
        /// both a field and a matching property, and reading any entry that was never set returns
        /// null.
        /// </summary>
        private string akSigorta;
        private string allianzSigorta;
        private string anadoluSigorta;
        private string ankaraSigorta;
        private string avivaSigorta;
        private string axaSigorta;
        private string aigSigorta;
        private string demirSigorta;
        private string dogaSigorta;
        private string dubaiSigorta;
        private string ergoSigorta;
        private string eurekoSigorta;
        private string euroSigorta;
        private string sompoJapon;
        private string generaliSigorta;
        private string groupamaSigorta;
        private string gunesSigorta;
        private string halkSigorta;
        private string hdiSigorta;
        private string hurSigorta;
        private string isikSigorta;
        private string koruSigorta;
        private string libertySigorta;
        private string mapfreSigorta;
        private string neovaSigorta;
        private string orientSigorta;
        private string raySigorta;
        private string sbnSigorta;
        private string ticaretSigorta;
        private string turkNipponSigorta;
        private string yapiKrediSigorta;
        private string ziraatSigorta;
        private string zurichSigorta;
        /// <summary>
        /// Every property is a plain pass-through: the getter returns its field and the setter
        /// stores the value unchanged, so null, empty or repeated strings are accepted as given.
        /// </summary>
        public string Tramer { get => tramer; set => tramer = value; }
        public string Ak_Sigorta { get => akSigorta; set => akSigorta = value; }
        public string Allianz_Sigorta { get => allianzSigorta; set => allianzSigorta = value; }
        public string Anadolu_Sigorta { get => anadoluSigorta; set => anadoluSigorta = value; }
        public string Ankara_Sigorta { get => ankaraSigorta; set => ankaraSigorta = value; }
        public string Aviva_Sigorta { get => avivaSigorta; set => avivaSigorta = value; }
        public string Axa_Sigorta { get => axaSigorta; set => axaSigorta = value; }
        public string AIG_Sigorta { get => aigSigorta; set => aigSigorta = value; }
        public string Demir_Sigorta { get => demirSigorta; set => demirSigorta = value; }
        public string Doga_Sigorta { get => dogaSigorta; set => dogaSigorta = value; }
        public string Dubai_Sigorta { get => dubaiSigorta; set => dubaiSigorta = value; }
        public string Ergo_Sigorta { get => ergoSigorta; set => ergoSigorta = value; }
        public string Eureko_Sigorta { get => eurekoSigorta; set => eurekoSigorta = value; }
        public string Euro_Sigorta { get => euroSigorta; set => euroSigorta = value; }
        /// <summary>
        /// Unlike most neighbours, this property name has no _Sigorta suffix, so any code that
        /// selects properties by that suffix will not pick it up.
        /// </summary>
        public string Sompo_Japon { get => sompoJapon; set => sompoJapon = value; }
        public string Generali_Sigorta { get => generaliSigorta; set => generaliSigorta = value; }
        public string Groupama_Sigorta { get => groupamaSigorta; set => groupamaSigorta = value; }
        public string Gunes_Sigorta { get => gunesSigorta; set => gunesSigorta = value; }
        public string Halk_Sigorta { get => halkSigorta; set => halkSigorta = value; }
        public string HDI_Sigorta { get => hdiSigorta; set => hdiSigorta = value; }
        public string Hur_Sigorta { get => hurSigorta; set => hurSigorta = value; }
        public string Isik_Sigorta { get => isikSigorta; set => isikSigorta = value; }
        public string Koru_Sigorta { get => koruSigorta; set => koruSigorta = value; }
        public string Liberty_Sigorta { get => libertySigorta; set => libertySigorta = value; }
        public string Mapfre_Sigorta { get => mapfreSigorta; set => mapfreSigorta = value; }
        public string Neova_Sigorta { get => neovaSigorta; set => neovaSigorta = value; }
        public string Orient_Sigorta { get => orientSigorta; set => orientSigorta = value; }
        public string Ray_Sigorta { get => raySigorta; set => raySigorta = value; }
        public string SBN_Sigorta { get => sbnSigorta; set => sbnSigorta = value; }
        public string Ticaret_Sigorta { get => ticaretSigorta; set => ticaretSigorta = value; }
        public string Turk_Nippon_Sigorta { get => turkNipponSigorta; set => turkNipponSigorta = value; }
        public string Yapi_Kredi_Sigorta { get => yapiKrediSigorta; set => yapiKrediSigorta = value; }
        public string Ziraat_Sigorta { get => ziraatSigorta; set => ziraatSigorta = value; }
        public string Zurich_Sigorta { get => zurichSigorta; set => zurichSigorta = value; }
    }
}
