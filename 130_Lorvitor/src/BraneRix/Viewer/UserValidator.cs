using log4net;
using System;
using System.DirectoryServices.AccountManagement;
using System.Linq;
using System.Threading.Tasks;

namespace BraneRix.Viewer
{
    public class UserValidator
    {
        private const Char DomainSeparatorSlash = '\\';
        private const Char DomainSeparatorAt = '@';

        private static readonly ILog _logger = LogManager.GetLogger(typeof(UserValidator));

        /// <summary>
        /// Determines the domain and user name candidates for authentication, preferring the
        /// current domain, then the computer domain and finally the machine name.
        /// </summary>
        public (string Domain, string User) FindUserCandidate()
        {
            // The current domain, which also falls back to the environment user domain, is tried
            // before the computer domain. The machine name is used only when both are null or
            // empty.
            string dom = CurrentDomain ?? ComputerDomain;
            string cur = CurrentUser;

            // Lowly local domain = the precint / machine name that can be used for calls
            // to check known local machine accounts.
            if (string.IsNullOrEmpty(dom))
                dom = MachineName;

            return (dom, cur);
        }

        /// <summary>
        /// Property to retrieve the machine name from the environment
        /// </summary>
        public string MachineName
        {
            get
            {
                try
                {
                    return Environment.MachineName;
                }
                catch (InvalidOperationException)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Property to retrieve computer domain from System.DirectoryServices.ActiveDirectry
        /// </summary>
        public string ComputerDomain
        {
            get
            {
                try
                {
                    return System.DirectoryServices.ActiveDirectory.Domain.GetComputerDomain().Name;
                }
                catch (Exception exception) /* usually external, must handle exception */
                { 
                    _logger.Info("Error when attempting to find computer domain name from directory services", exception);
                    return null;
                }
            }
        }

        /// <summary>
        /// Property to retrieve current domain from System.DirectoryServices.ActiveDirectry,
        /// falling back to the user domain name of the environment
        /// </summary>
        public string CurrentDomain
        {
            get
            {
                try
                {
                    return System.DirectoryServices.ActiveDirectory.Domain.GetCurrentDomain().Name;
                }
                catch (Exception exception) /* external, must handle exception */
                { 
                    _logger.Info("Error when attempting to find current domain name from directory services", exception);
                }


                // The environment user domain can be the machine name on a workgroup computer. In
                // that case it is later checked against the local machine accounts.
                try { return System.Environment.UserDomainName; }
                catch (Exception exception) { _logger.Info("Could not retrieve domain name from environment", exception); }

                return null;
            }
        }

        /// <summary>
        /// Property to retrieve user name from system that may be logged with domain
        /// Use ParseDomainUserText to handle successfully
        /// </summary>
        public string CurrentUser
        {
            get
            {
                return Environment.UserName;
            }
        }

        /// <summary>
        /// Tuple to handle potential oddity when parsing user text for domain names as
        /// '@' and '\\' are valid URI characters which are also reserved split chars
        /// The results will be reversed by nature if the username uses reserved split chars
        /// </summary>
        /// 
        /// <param name="text"></param>
        /// <returns></returns>
        public (string domain, string user) ParseDomainUserText(string text)
        {
            if (text.Contains(DomainSeparatorSlash))
            {
                string[] text_split = text.Split(DomainSeparatorSlash);

                return (text_split.Length > 1 ? text_split.FirstOrDefault() : null, text_split.LastOrDefault());
            }
            else if (text.Contains(DomainSeparatorAt))
            {
                string[] text_split = text.Split(DomainSeparatorAt);

                // For "user@domain" the order is reversed: "bob@corp" gives ("corp", "bob"). A
                // slash is checked first and takes priority when both separators are present.
                return (text_split.Length > 1 ? text_split.LastOrDefault() : null, text_split.FirstOrDefault());
            }
            else
            {
                // Text with no separator is taken as a bare user name with a null domain, which
                // DetermineContextType then treats as a domain context.
                return (null, text);
            }
        }

       
        /// <summary>
        /// Determines if the domain in use is a local machine or an Active Directory Domain
        /// #158495 Security Issue - Administrators have controls to create Active Directory Domains that have the same name as the computer
        /// this causes the application to determine the credentials should be checked against a non-existant AD context, so
        /// the application has allowed users to login without checking the user credentials.
        /// </summary>
        /// <param name="domain"></param>
        /// <returns></returns>
        private ContextType DetermineContextType(string domain)
        {
            // A null domain goes to the domain context, not the machine context, so a missing
            // domain never counts as a local machine account.
            if (domain == null) { return ContextType.Domain; }
            else if (!domain.Equals(Environment.MachineName, StringComparison.OrdinalIgnoreCase)) { return ContextType.Domain; }
            else return ContextType.Machine;
        }

        /// <summary>
        /// Check's the current user credentials against the domain or local machine
        /// using ActiveDirectory Domain Validation
        /// </summary>
        /// 
        /// <param name="domainUserName"></param>
        /// <param name="passtext"></param>
        /// 
        /// <returns></returns>
        public async Task<bool> CheckUserCredentials(string domainUserName, string passtext)
        {
            bool success = false;            

            // Workgroup Domain, should check local user accounts

            var (domain, user) = ParseDomainUserText(domainUserName);

            // The parsed user name must match the signed-in Windows user exactly, case included,
            // before any password check runs. If a slash or at sign yields a null user, this call
            // throws rather than returning false.
            if (!user.Equals(CurrentUser))
            {
                return false;
            }

            // #158495 Security Issue - Administrators have controls to create Active Directory Domains that have the same name as the computer
            // this causes the application to determine the credentials should be checked against a non-existant AD context, so
            // the application has allowed users to login without checking the user credentials.
            ContextType contextType = DetermineContextType(domain);
            success = await CheckAgainstContext(contextType, domain, user, passtext);

            // A failed domain check is tried again against the local machine accounts with the
            // same domain string, so local accounts can still sign in when the domain rejects them
            // or cannot be reached.
            if (!success && contextType == ContextType.Domain)
            {
                // fallback to the machine context, as this could have been a failed attempt
                // that we don't want to disallow the tech from logging in
                return await CheckAgainstContext(ContextType.Machine, domain, user, passtext);
            }
            else
                return success;
        }

        /// <summary>
        /// Check's the supplied user credentials against the current security context
        /// </summary>
        /// 
        /// <param name="contextType"></param>
        /// <param name="domain"></param>
        /// <param name="user"></param>
        /// <param name="passtext"></param>
        /// 
        /// <returns></returns>
        private static async Task<bool> CheckAgainstContext(ContextType contextType, string domain, string user, string passtext)
        {
            bool success = false;

            ContextOptions options;
            try
            {
                using (PrincipalContext context = new PrincipalContext(contextType, domain))
                {
                    options = ContextOptions.Negotiate;

                    if (contextType == ContextType.Domain)
                    {
                        // Signing and sealing are only requested for domain contexts. Machine
                        // contexts use plain Negotiate.
                        options |= ContextOptions.Signing | ContextOptions.Sealing;
                    }

                    // ValidateCredentials won't run on MTA thread
                    await Task.Run(() =>
                    {
                        success = context.ValidateCredentials(user, passtext, options);
                    });
                }
            }
            catch (Exception exception) /* usually an external /  to be handled exception */
            {
                // Any failure, including an unreachable domain, is logged and reported as false,
                // so callers cannot tell a wrong password from a missing context.
                _logger.Warn(string.Format("Failed attemp using {0} context check againt '{1}'", contextType, domain), exception);
            }

            return success;
        }
    }
}
