namespace TelneVik.WCFService {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class WCFServicesSigortaClient : System.ServiceModel.ClientBase<TelneVik.WCFService.WCFServicesSigorta>, TelneVik.WCFService.WCFServicesSigorta {
        public WCFServicesSigortaClient() {
        }
        
        public WCFServicesSigortaClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public WCFServicesSigortaClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public WCFServicesSigortaClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public WCFServicesSigortaClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public TelneVik.WCFService.QueryData GetQueryList(int startRowIndex, int maximumRows, string sortExpression, string filterExpression) {
            return base.Channel.GetQueryList(startRowIndex, maximumRows, sortExpression, filterExpression);
        }
        
        public TelneVik.WCFService.QueryData GetQueryListKasko(int startRowIndex, int maximumRows, string sortExpression, string filterExpression) {
            return base.Channel.GetQueryListKasko(startRowIndex, maximumRows, sortExpression, filterExpression);
        }
        
        public TelneVik.WCFService.QueryData GetWebQueryList(int startRowIndex, int maximumRows, string sortExpression, string filterExpression) {
            return base.Channel.GetWebQueryList(startRowIndex, maximumRows, sortExpression, filterExpression);
        }
        
        public TelneVik.WCFService.QueryData GetWebQueryListKasko(int startRowIndex, int maximumRows, string sortExpression, string filterExpression) {
            return base.Channel.GetWebQueryListKasko(startRowIndex, maximumRows, sortExpression, filterExpression);
        }
        
        public TelneVik.WCFService.QueryData GetQueryListGecmis(int startRowIndex, int maximumRows, string sortExpression, string filterExpression) {
            return base.Channel.GetQueryListGecmis(startRowIndex, maximumRows, sortExpression, filterExpression);
        }
        
        public TelneVik.WCFService.QueryData GetWebQueryListGecmis(int startRowIndex, int maximumRows, string sortExpression, string filterExpression) {
            return base.Channel.GetWebQueryListGecmis(startRowIndex, maximumRows, sortExpression, filterExpression);
        }
        
        public string GetQuery(int Id, bool yeniKayitmi) {
            return base.Channel.GetQuery(Id, yeniKayitmi);
        }
        
        public string GetQueryKasko(int Id, bool yeniKayitmi) {
            return base.Channel.GetQueryKasko(Id, yeniKayitmi);
        }
        
        public string GetCaprazQuery(string Plaka) {
            return base.Channel.GetCaprazQuery(Plaka);
        }
        
        public TelneVik.WCFService.WCFCevap GecmisSorgusunuSil(System.Collections.Generic.Dictionary<string, string> GelenBilgiler) {
            return base.Channel.GecmisSorgusunuSil(GelenBilgiler);
        }
        
        public TelneVik.WCFService.WCFCevap TrafikSorgusunuSil(System.Collections.Generic.Dictionary<string, string> GelenBilgiler) {
            return base.Channel.TrafikSorgusunuSil(GelenBilgiler);
        }
        
        public TelneVik.WCFService.WCFCevap KaskoSorgusunuSil(System.Collections.Generic.Dictionary<string, string> GelenBilgiler) {
            return base.Channel.KaskoSorgusunuSil(GelenBilgiler);
        }
        
        public object[] EmailKayitlimiKontrol(string eposta) {
            return base.Channel.EmailKayitlimiKontrol(eposta);
        }
        
        public TelneVik.WCFService.WCFCevap FirmaBasvurusuGonder(System.Collections.Generic.Dictionary<string, string> GelenBilgiler) {
            return base.Channel.FirmaBasvurusuGonder(GelenBilgiler);
        }
        
        public TelneVik.WCFService.QueryBasvuruData GetBasvuruList(int startRowIndex, int maximumRows, string sortExpression, string filterExpression) {
            return base.Channel.GetBasvuruList(startRowIndex, maximumRows, sortExpression, filterExpression);
        }
        
        public TelneVik.WCFService.WCFCevap FirmaBasvurusuOnayla(System.Collections.Generic.Dictionary<string, string> GelenBilgiler) {
            return base.Channel.FirmaBasvurusuOnayla(GelenBilgiler);
        }
        
        public TelneVik.WCFService.WCFCevap FirmaBasvurusuSil(System.Collections.Generic.Dictionary<string, string> GelenBilgiler) {
            return base.Channel.FirmaBasvurusuSil(GelenBilgiler);
        }
        
        public TelneVik.WCFService.RadComboBoxData LoadSubeler(System.Collections.Generic.Dictionary<string, object> context) {
            return base.Channel.LoadSubeler(context);
        }
        
        public System.Collections.Generic.Dictionary<string, string> GetQueryForKesilenPoliceler(string Plaka) {
            return base.Channel.GetQueryForKesilenPoliceler(Plaka);
        }
        
        public string GetQueryForKesilenPoliceNo(string PoliceNo) {
            return base.Channel.GetQueryForKesilenPoliceNo(PoliceNo);
        }
        
        public TelneVik.WCFService.WCFCevap SorgulamaKaydet(string plaka, string aracsahibitcvergino, string belgeseriveyaasbisno, string secilisirketler, System.Collections.Generic.Dictionary<string, string> EkstraBilgiler, int gecmisKontrolYapilsin) {
            return base.Channel.SorgulamaKaydet(plaka, aracsahibitcvergino, belgeseriveyaasbisno, secilisirketler, EkstraBilgiler, gecmisKontrolYapilsin);
        }
        
        public TelneVik.WCFService.WCFCevap PolicelestirKaydet(string plaka, string aracsahibitcvergino, string sigortasirketi, string fiyati, string sorgulayankullanici, string sorgulayanuyeid, string sorgulatanuyeid, System.Collections.Generic.Dictionary<string, string> EkstraBilgiler) {
            return base.Channel.PolicelestirKaydet(plaka, aracsahibitcvergino, sigortasirketi, fiyati, sorgulayankullanici, sorgulayanuyeid, sorgulatanuyeid, EkstraBilgiler);
        }
        
        public TelneVik.WCFService.WCFCevap KaskoSorgulamaKaydet(string plaka, string aracsahibitcvergino, string belgeseriveyaasbisno, string secilisirketler, System.Collections.Generic.Dictionary<string, string> EkstraBilgiler, int gecmisKontrolYapilsin) {
            return base.Channel.KaskoSorgulamaKaydet(plaka, aracsahibitcvergino, belgeseriveyaasbisno, secilisirketler, EkstraBilgiler, gecmisKontrolYapilsin);
        }
        
        public TelneVik.WCFService.WCFCevap KaskoPolicelestirKaydet(string plaka, string aracsahibitcvergino, string sigortasirketi, string fiyati, string sorgulayankullanici, string sorgulayanuyeid, string sorgulatanuyeid, System.Collections.Generic.Dictionary<string, string> EkstraBilgiler) {
            return base.Channel.KaskoPolicelestirKaydet(plaka, aracsahibitcvergino, sigortasirketi, fiyati, sorgulayankullanici, sorgulayanuyeid, sorgulatanuyeid, EkstraBilgiler);
        }
        
        public TelneVik.WCFService.WCFCevap FirmaLogosuSil() {
            return base.Channel.FirmaLogosuSil();
        }
        
        public TelneVik.WCFService.WCFCevap FirmaSayfasiIcerikKaydet(System.Collections.Generic.Dictionary<string, string> GelenBilgiler) {
            return base.Channel.FirmaSayfasiIcerikKaydet(GelenBilgiler);
        }
        
        public object[] KullaniciKontrol(string kullaniciAdi, string parola, string turu) {
            return base.Channel.KullaniciKontrol(kullaniciAdi, parola, turu);
        }
        
        public object[] KullaniciKontrolUyeDonen(string kullaniciAdi, string parola, string turu) {
            return base.Channel.KullaniciKontrolUyeDonen(kullaniciAdi, parola, turu);
        }
        
        public TelneVik.WCFService.QueryKullaniciList GetKullaniciListArge(int startRowIndex, int maximumRows, string sortExpression, string filterExpression) {
            return base.Channel.GetKullaniciListArge(startRowIndex, maximumRows, sortExpression, filterExpression);
        }
        
        public TelneVik.WCFService.WCFCevap SorgulamaKaydetArge(string plaka, string aracsahibitcvergino, string belgeseriveyaasbisno, string gsmno, System.Collections.Generic.Dictionary<string, string> EkstraBilgiler) {
            return base.Channel.SorgulamaKaydetArge(plaka, aracsahibitcvergino, belgeseriveyaasbisno, gsmno, EkstraBilgiler);
        }
        
        public TelneVik.WCFService.WCFCevap SMSSifreDogrulaArge(string plaka, string aracsahibitcvergino, string belgeseriveyaasbisno, string gsmno, string smssifre, System.Collections.Generic.Dictionary<string, string> EkstraBilgiler) {
            return base.Channel.SMSSifreDogrulaArge(plaka, aracsahibitcvergino, belgeseriveyaasbisno, gsmno, smssifre, EkstraBilgiler);
        }
        
        public TelneVik.WCFService.WCFCevap SorgulamaKaydetSaglikArge(string sehir, string cinsiyet, string yas, string gsmno, System.Collections.Generic.Dictionary<string, string> EkstraBilgiler) {
            return base.Channel.SorgulamaKaydetSaglikArge(sehir, cinsiyet, yas, gsmno, EkstraBilgiler);
        }
        
        public TelneVik.WCFService.WCFCevap SMSSifreDogrulaSaglikArge(string sehir, string cinsiyet, string yas, string gsmno, string smssifre, System.Collections.Generic.Dictionary<string, string> EkstraBilgiler) {
            return base.Channel.SMSSifreDogrulaSaglikArge(sehir, cinsiyet, yas, gsmno, smssifre, EkstraBilgiler);
        }
        
        public TelneVik.WCFService.WCFCevap SMSSifreHatirlatArge(string gsmno) {
            return base.Channel.SMSSifreHatirlatArge(gsmno);
        }
        
        public TelneVik.WCFService.WCFCevap GSMNoGuncellemeYap(System.Collections.Generic.Dictionary<string, string> GelenBilgiler) {
            return base.Channel.GSMNoGuncellemeYap(GelenBilgiler);
        }
        
        public TelneVik.WCFService.WCFCevap SifremiHatirlat(string GelenEmail) {
            return base.Channel.SifremiHatirlat(GelenEmail);
        }
        
        public TelneVik.WCFService.WCFCevap SigortaKullaniciDuzgunGoster(System.Collections.Generic.Dictionary<string, string> GelenBilgiler) {
            return base.Channel.SigortaKullaniciDuzgunGoster(GelenBilgiler);
        }
        
        public TelneVik.WCFService.QueryDataCapraz GetQueryListCapraz(int startRowIndex, int maximumRows, string sortExpression, string filterExpression) {
            return base.Channel.GetQueryListCapraz(startRowIndex, maximumRows, sortExpression, filterExpression);
        }
        
        public TelneVik.WCFService.QueryDataIstatistikWeb GetQueryListIstatistikWebSorgu(int startRowIndex, int maximumRows, string sortExpression, string filterExpression) {
            return base.Channel.GetQueryListIstatistikWebSorgu(startRowIndex, maximumRows, sortExpression, filterExpression);
        }
        
        public TelneVik.WCFService.QueryDataWebSorgusuHata GetWebQueryListHatalilar(int startRowIndex, int maximumRows, string sortExpression, string filterExpression) {
            return base.Channel.GetWebQueryListHatalilar(startRowIndex, maximumRows, sortExpression, filterExpression);
        }
        
        public TelneVik.WCFService.WCFCevap WebHavuzundanKayitSil(string Id) {
            return base.Channel.WebHavuzundanKayitSil(Id);
        }
        
        public string[] GetBankaAdifromBin(string gelenBinNo) {
            return base.Channel.GetBankaAdifromBin(gelenBinNo);
        }
        
        public string IlceListeleriniGetir() {
            return base.Channel.IlceListeleriniGetir();
        }
        
        public string[] SmsGonder(System.Collections.Generic.Dictionary<string, string> parametreler) {
            return base.Channel.SmsGonder(parametreler);
        }
    }
}
