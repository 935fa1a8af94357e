namespace TelneVik.WCFService
{
    // The data contracts that the service interface names and its proxy lacks. Nothing in the add-on
    // reads their members, so they carry none of their own.

    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="WCFCevap", Namespace="http://schemas.datacontract.org/2004/07/TelneVik")]
    public class WCFCevap
    {
    }

    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="QueryData", Namespace="http://schemas.datacontract.org/2004/07/TelneVik")]
    public class QueryData
    {
    }

    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="QueryBasvuruData", Namespace="http://schemas.datacontract.org/2004/07/TelneVik")]
    public class QueryBasvuruData
    {
    }

    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="QueryKullaniciList", Namespace="http://schemas.datacontract.org/2004/07/TelneVik")]
    public class QueryKullaniciList
    {
    }

    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="RadComboBoxData", Namespace="http://schemas.datacontract.org/2004/07/TelneVik")]
    public class RadComboBoxData
    {
    }

    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="RadComboBoxItemData", Namespace="http://schemas.datacontract.org/2004/07/TelneVik")]
    public class RadComboBoxItemData
    {
    }

    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="BasvuranFirma", Namespace="http://schemas.datacontract.org/2004/07/TelneVik")]
    public class BasvuranFirma
    {
    }

    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ControlItemData", Namespace="http://schemas.datacontract.org/2004/07/TelneVik")]
    public class ControlItemData
    {
    }
}
