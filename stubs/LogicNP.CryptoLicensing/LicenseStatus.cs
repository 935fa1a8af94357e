// Stands in for LicenseStatus and LicenseStorageMode of the LogicNP.CryptoLicensing library, with
// the members that ZendaRen names and those the stand-in licence reports.
namespace LogicNP.CryptoLicensing
{
    public enum LicenseStatus
    {
        Valid,
        NotValidated,
        InvalidSignature,
        MacAddressMismatch
    }

    public enum LicenseStorageMode
    {
        None
    }
}
