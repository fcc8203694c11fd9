using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using RestSharp;
using RestSharp.Authenticators;
using BraneRix.Cryptography;
using BraneRix.ComponentModel.WebModels;
using RestMethod = RestSharp.Method;
using SysMethod = System.Net.Http.HttpMethod;

namespace BraneRix.WebClients.S1
{
    ///<summary>
    /// This class is intended to interact with the web-server responsible for managing licenses.
    ///</summary>
    public static class Server
    {
        /// <summary>
        /// Adds a feedback to current project.
        /// </summary>
        /// <param name="product">The product, providing a feedback.</param>
        /// <param name="version">The product's version.</param>
        /// <param name="timeZone">The time zone of the user, whom to report.</param>
        /// <param name="message">The message, containing reported data.</param>
        /// <returns>The result of the operation.</returns>
        public static string ReportFeedback(string product, System.Version version, string timeZone, string message) {
            return PostLicenseInfo(FeedbackInfo.FeedbackType.FromUser, product, version, timeZone, message);
        }

        /// <summary>
        /// Adds an exception to the current project.
        /// </summary>
        /// <param name="product">The product, providing a feedback.</param>
        /// <param name="version">The product's version.</param>
        /// <param name="timeZone">The time zone of the user, whom to report.</param>
        /// <param name="message">The message, containing reported data.</param>
        /// <returns>The result of the operation.</returns>
        public static string ReportException(string product, System.Version version, string timeZone, string message) {

            return PostLicenseInfo(FeedbackInfo.FeedbackType.Exception, product, version, timeZone, message);
        }

        /// <summary>
        /// Lists all available pending licenses.
        /// </summary>
        /// <returns><see cref="LicenseModel"/>s that correspond to <see cref="PendingLicenseInfo"/>s.</returns>
        public static IEnumerable<LicenseModel> ListPendingLicenses()
        {
            var httpResponseMessage = GetLicenseInfo(WebServiceConfig_ENGINES.PendingLicenses, null);
            var pengingLicenses = httpResponseMessage.Content.ReadAsAsync<IEnumerable<PendingLicenseInfo>>().Result;
            return pengingLicenses.Select(ConvertToLicense);
        }

        /// <summary>
        /// Lists all licenses related to the current project.
        /// </summary>
        /// <returns>All available licenses.</returns>
        public static IEnumerable<LicenseModel> ListLicenses(LicenseFilter filter = null)
        {
            return ExecuteGetRequest(filter).Content.ReadAsAsync<IEnumerable<LicenseModel>>().Result.ToArray();
        }

        /// <summary>
        /// Gets license information for a dongle with a given ID.
        /// </summary>
        /// <param name="id">The dongle ID.</param>
        /// <returns>The license information.</returns>
        public static LicenseModel GetByDongleId(string id)
        {
            var httpResponseMessage = GetLicenseInfo(WebServiceConfig_ENGINES.DongleIds, id);
            return httpResponseMessage.Content.ReadAsAsync<LicenseModel>().Result;
        }

        /// <summary>
        /// Gets license information for an API key with a given ID.
        /// </summary>
        /// <param name="id">The API key ID.</param>
        /// <returns>The license information.</returns>
        public static LicenseModel GetById(string id)
        {
            var httpResponseMessage = GetLicenseInfo(WebServiceConfig_ENGINES.ApiKeys, id);
            return httpResponseMessage.Content.ReadAsAsync<LicenseModel>().Result;
        }
        
        /// <summary>
        /// Gets encoded license by ID or creates it from a pending license using pc information.
        /// </summary>
        /// <param name="id">The license ID to search for.</param>
        /// <param name="pc">The PC information for a new license.</param>
        /// <returns>The encoded licensed.</returns>
        public static string GetOrCreateLicense(string id, string pc)
        {
            //search licences
            LicenseModel l = null;
            try {
                l = GetLicenseInfo(WebServiceConfig_ENGINES.ApiKeys, id).Content.
                    ReadAsAsync<LicenseModel>().Result;
                if (l != null) {
                    return l.Xml;
                }
            }
            catch (Exception) { }

            var pending = GetLicenseInfo(WebServiceConfig_ENGINES.PendingLicenses, id).Content
                .ReadAsAsync<PendingLicenseInfo>().Result;
            if (pending != null && pending.Count > pending.Activations) {
                //we can get a license
                var license = PostLicenseInfo<LicenseModel, PCInfo>(WebServiceConfig_ENGINES.PendingLicenses, new PCInfo() { Xml = pc }, id);
                if(license ==null) return null;
                return license.Xml;
            }
            return null;
        }

        /// <summary>
        /// Creates a license link to a PC for the current project.
        /// </summary>
        /// <param name="count">The amount of merchantable copies of the software.</param>
        /// <param name="comments">The customers details.</param>
        /// <param name="version">The products version.</param>
        /// <param name="moduleNames">The product's modules.</param>
        /// <returns>The licensed link id.</returns>
        public static string CreateLinkToPcLicense(int count, string comments, string version, IEnumerable<string> moduleNames)
        {
            return PostLicenseInfo<string, PendingLicenseInfo>(WebServiceConfig_ENGINES.PendingLicenses, new PendingLicenseInfo() { Count = count, Comments = comments, Version = version, Modules = moduleNames.ToArray()}, null);
        }

        /// <summary>
        /// Creates a demo version license.
        /// </summary>
        /// <param name="version">The products version.</param>
        /// <param name="moduleNames">The product's modules.</param>
        /// <returns>The demo license.</returns>
        public static LicenseModel CreateDemoLicense(string version, string[] moduleNames)
        {
            return PostLicenseInfo<LicenseModel, DemoLicenseInfo>(WebServiceConfig_ENGINES.DemoLicenses, new DemoLicenseInfo() { Version = version, Modules = moduleNames }, null);
        }

        /// <summary>
        /// Modifies info and license information of a dongle.
        /// </summary>
        /// <param name="dongleLabel">The new dongle's label.</param>
        /// <param name="version">The product's version.</param>
        /// <param name="moduleNames">The new product's modules.</param>
        /// <returns>The licensed information or null if the request failed.</returns>
        public static LicenseModel UpdateDongleLicense(string dongleLabel, string version, string[] moduleNames)
        {
            return PostLicenseInfo<LicenseModel, UpdateDongleInfo>(WebServiceConfig_ENGINES.DongleIds,
                                                                            new UpdateDongleInfo() { Label = dongleLabel, Version = version, Modules = moduleNames },
                                                                            dongleLabel);
        }

        /// <summary>
        /// Creates a license for a dongle.
        /// </summary>
        /// <param name="dongleSerial">The serial of the dongle to be registered.</param>
        /// <param name="dongleLabelSerial">The human-readable serial.</param>
        /// <param name="version">The version of the licensed produc.</param>
        /// <param name="moduleNames">The licensed modules.</param>
        /// <param name="owner">The dongle's owner.</param>
        /// <returns>The licensed information.</returns>
        public static LicenseModel CreateDongleLicense(string dongleSerial, string dongleLabelSerial, string version, IEnumerable<string> moduleNames, string owner)
        {
            return PostLicenseInfo<LicenseModel, NewDongleInfo>(WebServiceConfig_ENGINES.DongleIds,
                                                                            new NewDongleInfo() { Serial = dongleSerial, Label = dongleLabelSerial, Version = version, Owner = owner, Modules = moduleNames.ToArray() }, null);
        }

        /// <summary>
        /// Gets license information of a dongle with a given id.
        /// </summary>
        /// <param name="dongleId">The dongle's id.</param>
        /// <returns>The licensed information.</returns>
        public static LicenseModel GetDongleLicenseInfo(string dongleId) {
            return GetLicenseInfo(WebServiceConfig_ENGINES.DongleIds, dongleId).Content.ReadAsAsync<LicenseModel>().Result;
        }

        /// <summary>
        /// Gets a list of all registered dongle ids.
        /// </summary>
        /// <returns>The list of IDs.</returns>
        public static string[] ListDongleSerials()
        {
            return GetLicenseInfo(WebServiceConfig_ENGINES.DongleIds, null).Content.ReadAsAsync<IEnumerable<string>>().Result.ToArray();
        }

        /// <summary>
        /// Lists all existing module names.
        /// </summary>
        /// <returns>List of modules names.</returns>
        public static ModuleInfo[] ListPluginModules() {
            return GetLicenseInfo(WebServiceConfig_ENGINES.PluginModules, null).Content.ReadAsAsync<IEnumerable<ModuleInfo>>().Result.ToArray();
        }



        #region Internals
        private static Out PostLicenseInfo<Out,In>(string resource, In info,  string id = null) {
            var client = new RestClient(WebServiceConfig_ENGINES.Host);
            var request = string.IsNullOrEmpty(id) ? new RestRequest(resource, RestMethod.POST) : new RestRequest(resource + WebServiceConfig_ENGINES.IdSegment, RestMethod.POST);
            if (!string.IsNullOrEmpty(id)) request.AddUrlSegment(WebServiceConfig_ENGINES.IdSegmentName, id);
            AddCredentials(request);
            request.RequestFormat = DataFormat.Json;
            request.AddBody(info);
            var response = client.Execute(request);
            if(response.StatusCode!=HttpStatusCode.OK)
                return default(Out);
            return JsonConvert.DeserializeObject<Out>(response.Content);
        }

        private static HttpResponseMessage ExecuteGetRequest(LicenseFilter filter) {
            using (var client = CreateClient()) {
                var response = client.GetAsync(GetRequestUri(filter)).Result;
                if (!response.IsSuccessStatusCode) {
                    throw new Exception(WebServiceConfig_ENGINES.NoConnectionExceptionMessage);
                }
                return response;
            }
        }

        private static HttpResponseMessage GetLicenseInfo(string uriPath, string id) {
            using (var client = CreateClient()) {
                var response = client.GetAsync(GetRequestUri(uriPath, id)).Result;
                if (!response.IsSuccessStatusCode) {
                    throw new Exception(WebServiceConfig_ENGINES.NoConnectionExceptionMessage);
                }
                return response;
            }
        }

        private static void AddCredentials(RestRequest request) {
            var credentials = EVRALIXCryptographer.NewCredentials();
            request.AddHeader(WebServiceConfig_ENGINES.SeedHeaderKey, credentials.Seed);
            request.AddHeader(WebServiceConfig_ENGINES.SignatureHeaderKey, credentials.Signature);
        }

        private static HttpClient CreateClient() {
            var client = new HttpClient();
            client.BaseAddress = new Uri(WebServiceConfig_ENGINES.Host);
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue(WebServiceConfig_ENGINES.MediaType));
            var credentials = EVRALIXCryptographer.NewCredentials();
            client.DefaultRequestHeaders.Add(WebServiceConfig_ENGINES.SeedHeaderKey, credentials.Seed);
            client.DefaultRequestHeaders.Add(WebServiceConfig_ENGINES.SignatureHeaderKey, credentials.Signature);
            return client;
        }

        static string PostLicenseInfo(FeedbackInfo.FeedbackType type, string product, System.Version version, string timeZone, string message)
        {
            var  req = new FeedbackInfo()
            {
                Type = type,
                Version = string.Format("{0}.{1}.{2}.{3}", version.Major, version.Minor, version.Revision, version.Build),
                Product = product,
                TimeZone = timeZone,
                Message = message
            };
            return PostLicenseInfo<string, FeedbackInfo>(WebServiceConfig_ENGINES.Feedbacks, req, null);
        }

        static LicenseModel ConvertToLicense(PendingLicenseInfo pendingLicense) {
            var license = new LicenseModel() {
                ID = pendingLicense.ID,
                Modules = pendingLicense.Modules,
                Activations = pendingLicense.Activations,
            };
            return license;
        }

        #endregion

        #region path helpers

        static string GetRequestUri(LicenseFilter filter) {
            return filter == null ? WebServiceConfig_ENGINES.ApiKeys : string.Format(WebServiceConfig_ENGINES.ApiKeysWithParams, filter.AsRequestParameters());
        }

        static string GetRequestUri(string uriPath, string id) {
            return !string.IsNullOrEmpty(id) ? string.Format(WebServiceConfig_ENGINES.IdSegmentTemplate, uriPath, id) : string.Format(WebServiceConfig_ENGINES.IdSegmentTemplateNot, uriPath);
        }

        #endregion
    }
}
