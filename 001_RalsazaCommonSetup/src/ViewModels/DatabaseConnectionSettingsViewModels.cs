/*
 * Holds the database connection settings entered during setup, starting from stored defaults, and
 * exposes them as WixParameters objects for the installer. Each Wix property copies the current
 * value into its cached parameter object when read, so every read returns the same instance
 * holding the latest input. IsServerConnected builds a SQL Server connection string from the same
 * fields, tries to open it on a worker thread and wraps the outcome in a ServerConnectResult.
 */
using System;
using System.Data.SqlClient;
using System.Threading.Tasks;
using Ralsaza.Common.Setup.Attributes;
using static Ralsaza.Common.Setup.Helpers.Settings;
using Ralsaza.Common.Setup.Wix;

namespace Ralsaza.Common.Setup.ViewModels
{
    [WixGroup("DatabaseConnection")]
    public class DatabaseConnectionSettingsViewModel : BaseViewModel
    {
        #region Private members

        #region Base setting

        private string _databaseName = SettingsDefault.DatabaseConnectionSettings_DatabaseName;
        private string _databaseServer = SettingsDefault.DatabaseConnectionSettings_DatabaseServer;
        private bool _integratedSecurityIsChecked =
            SettingsDefault.DatabaseConnectionSettings_IntegratedSecurityIsChecked;
        private string _login = SettingsDefault.DatabaseConnectionSettings_Login;
        private string _password = SettingsDefault.DatabaseConnectionSettings_Password;

        #endregion

        #region Wix

        /// <summary>
        /// Each parameter object is created once and reused; nameof passes the field's own name,
        /// while Name holds the fixed installer property it maps to.
        /// </summary>
        private WixParameters _wixDatabaseName = new WixParameters(nameof(_wixDatabaseName))
            {Name = "DB_DATABASE"};

        private WixParameters _wixDatabaseServer = new WixParameters(nameof(_wixDatabaseServer))
            {Name = "DB_SERVER"};

        private WixParameters _wixIntegratedSecurity =
            new WixParameters(nameof(_wixIntegratedSecurity)) {Name = "DB_INTEGRATEDSECURITY"};

        private WixParameters _wixLogin = new WixParameters(nameof(_wixLogin)) {Name = "DB_USER"};

        private WixParameters _wixPassword = new WixParameters(nameof(_wixPassword))
            {Name = "DB_PASSWORD", IsPassword = true};

        #endregion

        #endregion
        #region Public properties

        public string DatabaseName
        {
            get => _databaseName;
            // The setter does not compare with the old value, so PropertyIsChanged runs on every
            // assignment, even of an identical value.
            set
            {
                _databaseName = value;
                PropertyIsChanged(nameof(DatabaseName));
            }
        }

        public string DatabaseServer
        {
            get => _databaseServer;
            set
            {
                _databaseServer = value;
                PropertyIsChanged(nameof(DatabaseServer));
            }
        }

        public bool IntegratedSecurityIsChecked
        {
            get => _integratedSecurityIsChecked;
            set
            {
                _integratedSecurityIsChecked = value;
                PropertyIsChanged(nameof(IntegratedSecurityIsChecked));
            }
        }

        public string Login
        {
            get => _login;
            set
            {
                _login = value;
                PropertyIsChanged(nameof(Login));
            }
        }

        public string Password
        {
            get => _password;
            set
            {
                _password = value;
                PropertyIsChanged(nameof(Password));
            }
        }

        #endregion

        #region Wix properties

        public WixParameters WixDatabaseName
        {
            get
            {
                _wixDatabaseName.Value = DatabaseName;
                return _wixDatabaseName;
            }
        }

        public WixParameters WixDatabaseServer
        {
            get
            {
                _wixDatabaseServer.Value = DatabaseServer;
                return _wixDatabaseServer;
            }
        }

        public WixParameters WixIntegratedSecurity
        {
            get
            {
                // bool.ToString yields "True" or "False", so those literal strings are what the
                // parameter carries.
                _wixIntegratedSecurity.Value = IntegratedSecurityIsChecked.ToString();
                return _wixIntegratedSecurity;
            }
        }

        public WixParameters WixLogin
        {
            get
            {
                // With integrated security on, the login is blanked so no SQL credentials are
                // handed on; for example, checked with Login "sa" gives Value "", and unchecked
                // gives "sa".
                _wixLogin.Value = IntegratedSecurityIsChecked ? "" : Login;
                return _wixLogin;
            }
        }

        public WixParameters WixPassword
        {
            get
            {
                // The password follows the same rule as WixLogin: it stays in the field but is
                // sent as empty while integrated security is checked.
                _wixPassword.Value = IntegratedSecurityIsChecked ? "" : Password;
                return _wixPassword;
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Runs the attempt through Task.Run so that a slow or unreachable server does not block
        /// the awaiting caller; it reads the backing fields rather than the properties.
        /// </summary>
        public async Task<ServerConnectResult> IsServerConnected()
        {
            return await Task.Run(() =>
            {
                // Null fields become empty strings, so the builder always receives a string.
                var settings = new SqlConnectionStringBuilder
                {
                    DataSource = _databaseServer ?? "",
                    InitialCatalog = _databaseName ?? ""
                };
                // SQL login and integrated security are exclusive: credentials are set only when
                // the box is unchecked, and otherwise Windows authentication is requested.
                if (!_integratedSecurityIsChecked)
                {
                    settings.UserID = _login ?? "";
                    settings.Password = _password ?? "";
                }
                else
                    settings.IntegratedSecurity = true;
                // The using block disposes the connection on both the success and the failure
                // path.
                using (var conn = new SqlConnection(settings.ConnectionString))
                {
                    try
                    {
                        conn.Open();
                        return new ServerConnectResult();
                    }
                    catch (SqlException ex)
                    {
                        return new ServerConnectResult(ex);
                    }
                }
            });
        }

        #endregion
    }

    /// <summary>
    /// A result with no exception means the connection opened, and IsOk is derived from that, so
    /// there is no separate success flag to keep in sync.
    /// </summary>
    public class ServerConnectResult
    {
        public ServerConnectResult(SqlException sqlException = null)
        {
            Exception = sqlException;
        }

        public SqlException Exception { get; }

        public bool IsOk => Exception == null;
    }
}
