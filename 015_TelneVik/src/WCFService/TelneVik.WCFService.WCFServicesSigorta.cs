namespace TelneVik.WCFService {
    [System.ServiceModel.ServiceContractAttribute(Namespace="", ConfigurationName="WCFService.WCFServicesSigorta")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface WCFServicesSigorta {
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:WCFServicesSigorta/GetQueryList", ReplyAction="urn:WCFServicesSigorta/GetQueryListResponse")]
        TelneVik.WCFService.QueryData GetQueryList(int startRowIndex, int maximumRows, string sortExpression, string filterExpression);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:WCFServicesSigorta/GetQueryListKasko", ReplyAction="urn:WCFServicesSigorta/GetQueryListKaskoResponse")]
        TelneVik.WCFService.QueryData GetQueryListKasko(int startRowIndex, int maximumRows, string sortExpression, string filterExpression);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:WCFServicesSigorta/GetWebQueryList", ReplyAction="urn:WCFServicesSigorta/GetWebQueryListResponse")]
        TelneVik.WCFService.QueryData GetWebQueryList(int startRowIndex, int maximumRows, string sortExpression, string filterExpression);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:WCFServicesSigorta/GetWebQueryListKasko", ReplyAction="urn:WCFServicesSigorta/GetWebQueryListKaskoResponse")]
        TelneVik.WCFService.QueryData GetWebQueryListKasko(int startRowIndex, int maximumRows, string sortExpression, string filterExpression);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:WCFServicesSigorta/GetQueryListGecmis", ReplyAction="urn:WCFServicesSigorta/GetQueryListGecmisResponse")]
        TelneVik.WCFService.QueryData GetQueryListGecmis(int startRowIndex, int maximumRows, string sortExpression, string filterExpression);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:WCFServicesSigorta/GetWebQueryListGecmis", ReplyAction="urn:WCFServicesSigorta/GetWebQueryListGecmisResponse")]
        TelneVik.WCFService.QueryData GetWebQueryListGecmis(int startRowIndex, int maximumRows, string sortExpression, string filterExpression);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:WCFServicesSigorta/GetQuery", ReplyAction="urn:WCFServicesSigorta/GetQueryResponse")]
        string GetQuery(int Id, bool yeniKayitmi);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:WCFServicesSigorta/GetQueryKasko", ReplyAction="urn:WCFServicesSigorta/GetQueryKaskoResponse")]
        string GetQueryKasko(int Id, bool yeniKayitmi);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:WCFServicesSigorta/GetCaprazQuery", ReplyAction="urn:WCFServicesSigorta/GetCaprazQueryResponse")]
        string GetCaprazQuery(string Plaka);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:WCFServicesSigorta/GecmisSorgusunuSil", ReplyAction="urn:WCFServicesSigorta/GecmisSorgusunuSilResponse")]
        TelneVik.WCFService.WCFCevap GecmisSorgusunuSil(System.Collections.Generic.Dictionary<string, string> GelenBilgiler);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:WCFServicesSigorta/TrafikSorgusunuSil", ReplyAction="urn:WCFServicesSigorta/TrafikSorgusunuSilResponse")]
        TelneVik.WCFService.WCFCevap TrafikSorgusunuSil(System.Collections.Generic.Dictionary<string, string> GelenBilgiler);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:WCFServicesSigorta/KaskoSorgusunuSil", ReplyAction="urn:WCFServicesSigorta/KaskoSorgusunuSilResponse")]
        TelneVik.WCFService.WCFCevap KaskoSorgusunuSil(System.Collections.Generic.Dictionary<string, string> GelenBilgiler);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:WCFServicesSigorta/EmailKayitlimiKontrol", ReplyAction="urn:WCFServicesSigorta/EmailKayitlimiKontrolResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TelneVik.WCFService.WebSorgusuHataQuery[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TelneVik.WCFService.QueryDataCapraz))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TelneVik.WCFService.RadComboBoxData))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TelneVik.WCFService.RadComboBoxItemData[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TelneVik.WCFService.RadComboBoxItemData))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TelneVik.WCFService.ControlItemData))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string, string>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string, object>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(string[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TelneVik.WCFService.QueryData))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TelneVik.WCFService.SigortaQuery[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TelneVik.WCFService.SigortaQuery))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TelneVik.WCFService.WCFCevap))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TelneVik.WCFService.QueryBasvuruData))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TelneVik.WCFService.BasvuranFirma[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TelneVik.WCFService.BasvuranFirma))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TelneVik.WCFService.QueryKullaniciList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TelneVik.WCFService.KullaniciArgeQuery[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TelneVik.WCFService.KullaniciArgeQuery))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TelneVik.WCFService.CaprazQuery[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TelneVik.WCFService.CaprazQuery))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TelneVik.WCFService.QueryDataIstatistikWeb))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TelneVik.WCFService.IstatistikWebQuery[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TelneVik.WCFService.IstatistikWebQuery))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TelneVik.WCFService.QueryDataWebSorgusuHata))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TelneVik.WCFService.WebSorgusuHataQuery))]
        object[] EmailKayitlimiKontrol(string eposta);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:WCFServicesSigorta/FirmaBasvurusuGonder", ReplyAction="urn:WCFServicesSigorta/FirmaBasvurusuGonderResponse")]
        TelneVik.WCFService.WCFCevap FirmaBasvurusuGonder(System.Collections.Generic.Dictionary<string, string> GelenBilgiler);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:WCFServicesSigorta/GetBasvuruList", ReplyAction="urn:WCFServicesSigorta/GetBasvuruListResponse")]
        TelneVik.WCFService.QueryBasvuruData GetBasvuruList(int startRowIndex, int maximumRows, string sortExpression, string filterExpression);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:WCFServicesSigorta/FirmaBasvurusuOnayla", ReplyAction="urn:WCFServicesSigorta/FirmaBasvurusuOnaylaResponse")]
        TelneVik.WCFService.WCFCevap FirmaBasvurusuOnayla(System.Collections.Generic.Dictionary<string, string> GelenBilgiler);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:WCFServicesSigorta/FirmaBasvurusuSil", ReplyAction="urn:WCFServicesSigorta/FirmaBasvurusuSilResponse")]
        TelneVik.WCFService.WCFCevap FirmaBasvurusuSil(System.Collections.Generic.Dictionary<string, string> GelenBilgiler);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:WCFServicesSigorta/LoadSubeler", ReplyAction="urn:WCFServicesSigorta/LoadSubelerResponse")]
        TelneVik.WCFService.RadComboBoxData LoadSubeler(System.Collections.Generic.Dictionary<string, object> context);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:WCFServicesSigorta/GetQueryForKesilenPoliceler", ReplyAction="urn:WCFServicesSigorta/GetQueryForKesilenPolicelerResponse")]
        System.Collections.Generic.Dictionary<string, string> GetQueryForKesilenPoliceler(string Plaka);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:WCFServicesSigorta/GetQueryForKesilenPoliceNo", ReplyAction="urn:WCFServicesSigorta/GetQueryForKesilenPoliceNoResponse")]
        string GetQueryForKesilenPoliceNo(string PoliceNo);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:WCFServicesSigorta/SorgulamaKaydet", ReplyAction="urn:WCFServicesSigorta/SorgulamaKaydetResponse")]
        TelneVik.WCFService.WCFCevap SorgulamaKaydet(string plaka, string aracsahibitcvergino, string belgeseriveyaasbisno, string secilisirketler, System.Collections.Generic.Dictionary<string, string> EkstraBilgiler, int gecmisKontrolYapilsin);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:WCFServicesSigorta/PolicelestirKaydet", ReplyAction="urn:WCFServicesSigorta/PolicelestirKaydetResponse")]
        TelneVik.WCFService.WCFCevap PolicelestirKaydet(string plaka, string aracsahibitcvergino, string sigortasirketi, string fiyati, string sorgulayankullanici, string sorgulayanuyeid, string sorgulatanuyeid, System.Collections.Generic.Dictionary<string, string> EkstraBilgiler);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:WCFServicesSigorta/KaskoSorgulamaKaydet", ReplyAction="urn:WCFServicesSigorta/KaskoSorgulamaKaydetResponse")]
        TelneVik.WCFService.WCFCevap KaskoSorgulamaKaydet(string plaka, string aracsahibitcvergino, string belgeseriveyaasbisno, string secilisirketler, System.Collections.Generic.Dictionary<string, string> EkstraBilgiler, int gecmisKontrolYapilsin);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:WCFServicesSigorta/KaskoPolicelestirKaydet", ReplyAction="urn:WCFServicesSigorta/KaskoPolicelestirKaydetResponse")]
        TelneVik.WCFService.WCFCevap KaskoPolicelestirKaydet(string plaka, string aracsahibitcvergino, string sigortasirketi, string fiyati, string sorgulayankullanici, string sorgulayanuyeid, string sorgulatanuyeid, System.Collections.Generic.Dictionary<string, string> EkstraBilgiler);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:WCFServicesSigorta/FirmaLogosuSil", ReplyAction="urn:WCFServicesSigorta/FirmaLogosuSilResponse")]
        TelneVik.WCFService.WCFCevap FirmaLogosuSil();
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:WCFServicesSigorta/FirmaSayfasiIcerikKaydet", ReplyAction="urn:WCFServicesSigorta/FirmaSayfasiIcerikKaydetResponse")]
        TelneVik.WCFService.WCFCevap FirmaSayfasiIcerikKaydet(System.Collections.Generic.Dictionary<string, string> GelenBilgiler);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:WCFServicesSigorta/KullaniciKontrol", ReplyAction="urn:WCFServicesSigorta/KullaniciKontrolResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TelneVik.WCFService.RadComboBoxItemData))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TelneVik.WCFService.IstatistikWebQuery))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TelneVik.WCFService.QueryDataWebSorgusuHata))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TelneVik.WCFService.RadComboBoxItemData[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TelneVik.WCFService.ControlItemData))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string, string>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string, object>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(string[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TelneVik.WCFService.SigortaQuery[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TelneVik.WCFService.SigortaQuery))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TelneVik.WCFService.WCFCevap))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TelneVik.WCFService.QueryBasvuruData))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TelneVik.WCFService.BasvuranFirma[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TelneVik.WCFService.QueryData))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TelneVik.WCFService.BasvuranFirma))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TelneVik.WCFService.QueryKullaniciList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TelneVik.WCFService.KullaniciArgeQuery[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TelneVik.WCFService.KullaniciArgeQuery))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TelneVik.WCFService.QueryDataCapraz))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TelneVik.WCFService.CaprazQuery[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TelneVik.WCFService.CaprazQuery))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TelneVik.WCFService.QueryDataIstatistikWeb))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TelneVik.WCFService.IstatistikWebQuery[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TelneVik.WCFService.WebSorgusuHataQuery[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TelneVik.WCFService.WebSorgusuHataQuery))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TelneVik.WCFService.RadComboBoxData))]
        object[] KullaniciKontrol(string kullaniciAdi, string parola, string turu);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:WCFServicesSigorta/KullaniciKontrolUyeDonen", ReplyAction="urn:WCFServicesSigorta/KullaniciKontrolUyeDonenResponse")]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TelneVik.WCFService.RadComboBoxData))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TelneVik.WCFService.RadComboBoxItemData[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TelneVik.WCFService.RadComboBoxItemData))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TelneVik.WCFService.ControlItemData))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string, string>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(object[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(System.Collections.Generic.Dictionary<string, object>))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(string[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TelneVik.WCFService.QueryData))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TelneVik.WCFService.SigortaQuery[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TelneVik.WCFService.SigortaQuery))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TelneVik.WCFService.WCFCevap))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TelneVik.WCFService.QueryBasvuruData))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TelneVik.WCFService.BasvuranFirma[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TelneVik.WCFService.BasvuranFirma))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TelneVik.WCFService.QueryKullaniciList))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TelneVik.WCFService.KullaniciArgeQuery[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TelneVik.WCFService.KullaniciArgeQuery))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TelneVik.WCFService.QueryDataCapraz))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TelneVik.WCFService.CaprazQuery[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TelneVik.WCFService.CaprazQuery))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TelneVik.WCFService.QueryDataIstatistikWeb))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TelneVik.WCFService.IstatistikWebQuery[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TelneVik.WCFService.IstatistikWebQuery))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TelneVik.WCFService.QueryDataWebSorgusuHata))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TelneVik.WCFService.WebSorgusuHataQuery[]))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TelneVik.WCFService.WebSorgusuHataQuery))]
        object[] KullaniciKontrolUyeDonen(string kullaniciAdi, string parola, string turu);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:WCFServicesSigorta/GetKullaniciListArge", ReplyAction="urn:WCFServicesSigorta/GetKullaniciListArgeResponse")]
        TelneVik.WCFService.QueryKullaniciList GetKullaniciListArge(int startRowIndex, int maximumRows, string sortExpression, string filterExpression);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:WCFServicesSigorta/SorgulamaKaydetArge", ReplyAction="urn:WCFServicesSigorta/SorgulamaKaydetArgeResponse")]
        TelneVik.WCFService.WCFCevap SorgulamaKaydetArge(string plaka, string aracsahibitcvergino, string belgeseriveyaasbisno, string gsmno, System.Collections.Generic.Dictionary<string, string> EkstraBilgiler);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:WCFServicesSigorta/SMSSifreDogrulaArge", ReplyAction="urn:WCFServicesSigorta/SMSSifreDogrulaArgeResponse")]
        TelneVik.WCFService.WCFCevap SMSSifreDogrulaArge(string plaka, string aracsahibitcvergino, string belgeseriveyaasbisno, string gsmno, string smssifre, System.Collections.Generic.Dictionary<string, string> EkstraBilgiler);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:WCFServicesSigorta/SorgulamaKaydetSaglikArge", ReplyAction="urn:WCFServicesSigorta/SorgulamaKaydetSaglikArgeResponse")]
        TelneVik.WCFService.WCFCevap SorgulamaKaydetSaglikArge(string sehir, string cinsiyet, string yas, string gsmno, System.Collections.Generic.Dictionary<string, string> EkstraBilgiler);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:WCFServicesSigorta/SMSSifreDogrulaSaglikArge", ReplyAction="urn:WCFServicesSigorta/SMSSifreDogrulaSaglikArgeResponse")]
        TelneVik.WCFService.WCFCevap SMSSifreDogrulaSaglikArge(string sehir, string cinsiyet, string yas, string gsmno, string smssifre, System.Collections.Generic.Dictionary<string, string> EkstraBilgiler);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:WCFServicesSigorta/SMSSifreHatirlatArge", ReplyAction="urn:WCFServicesSigorta/SMSSifreHatirlatArgeResponse")]
        TelneVik.WCFService.WCFCevap SMSSifreHatirlatArge(string gsmno);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:WCFServicesSigorta/GSMNoGuncellemeYap", ReplyAction="urn:WCFServicesSigorta/GSMNoGuncellemeYapResponse")]
        TelneVik.WCFService.WCFCevap GSMNoGuncellemeYap(System.Collections.Generic.Dictionary<string, string> GelenBilgiler);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:WCFServicesSigorta/SifremiHatirlat", ReplyAction="urn:WCFServicesSigorta/SifremiHatirlatResponse")]
        TelneVik.WCFService.WCFCevap SifremiHatirlat(string GelenEmail);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:WCFServicesSigorta/SigortaKullaniciDuzgunGoster", ReplyAction="urn:WCFServicesSigorta/SigortaKullaniciDuzgunGosterResponse")]
        TelneVik.WCFService.WCFCevap SigortaKullaniciDuzgunGoster(System.Collections.Generic.Dictionary<string, string> GelenBilgiler);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:WCFServicesSigorta/GetQueryListCapraz", ReplyAction="urn:WCFServicesSigorta/GetQueryListCaprazResponse")]
        TelneVik.WCFService.QueryDataCapraz GetQueryListCapraz(int startRowIndex, int maximumRows, string sortExpression, string filterExpression);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:WCFServicesSigorta/GetQueryListIstatistikWebSorgu", ReplyAction="urn:WCFServicesSigorta/GetQueryListIstatistikWebSorguResponse")]
        TelneVik.WCFService.QueryDataIstatistikWeb GetQueryListIstatistikWebSorgu(int startRowIndex, int maximumRows, string sortExpression, string filterExpression);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:WCFServicesSigorta/GetWebQueryListHatalilar", ReplyAction="urn:WCFServicesSigorta/GetWebQueryListHatalilarResponse")]
        TelneVik.WCFService.QueryDataWebSorgusuHata GetWebQueryListHatalilar(int startRowIndex, int maximumRows, string sortExpression, string filterExpression);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:WCFServicesSigorta/WebHavuzundanKayitSil", ReplyAction="urn:WCFServicesSigorta/WebHavuzundanKayitSilResponse")]
        TelneVik.WCFService.WCFCevap WebHavuzundanKayitSil(string Id);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:WCFServicesSigorta/GetBankaAdifromBin", ReplyAction="urn:WCFServicesSigorta/GetBankaAdifromBinResponse")]
        string[] GetBankaAdifromBin(string gelenBinNo);
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:WCFServicesSigorta/IlceListeleriniGetir", ReplyAction="urn:WCFServicesSigorta/IlceListeleriniGetirResponse")]
        string IlceListeleriniGetir();
        
        [System.ServiceModel.OperationContractAttribute(Action="urn:WCFServicesSigorta/SmsGonder", ReplyAction="urn:WCFServicesSigorta/SmsGonderResponse")]
        string[] SmsGonder(System.Collections.Generic.Dictionary<string, string> parametreler);
    }
}
