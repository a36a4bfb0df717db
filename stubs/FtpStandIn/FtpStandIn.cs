// Stand-in for the FTP update server (and firmware server) that Velrazo.UpdateChecker's
// PxUpdaterChecker asks for <product>/CurrentVersion.xml. It is not that server: it serves a
// local folder on 127.0.0.1 through the FubarDev.FtpServer package. With a user and a password
// only that login is let in; without them any login is. Point the IDE at it with the
// UpdateServerPath application setting (ftp://127.0.0.1:<port>/).
// Start: mono FtpStandIn.exe <folder> [port] [user password]   (port 2121 when not given)
using System;
using System.Security.Claims;
using System.Threading;
using System.Threading.Tasks;
using FubarDev.FtpServer;
using FubarDev.FtpServer.AccountManagement;
using FubarDev.FtpServer.FileSystem.DotNet;
using Microsoft.Extensions.DependencyInjection;

namespace FtpStandIn
{
    public class FtpStandIn : IDisposable
    {
        private readonly ServiceProvider _services;
        private readonly IFtpServerHost _host;

        /// <summary>
        /// Serves folder on 127.0.0.1:port until Dispose.
        /// </summary>
        public FtpStandIn(string folder, int port, string user, string password)
        {
            ServiceCollection services = new ServiceCollection();
            services.Configure<DotNetFileSystemOptions>(opt => opt.RootPath = folder);
            services.Configure<FtpServerOptions>(opt =>
            {
                opt.ServerAddress = "127.0.0.1";
                opt.Port = port;
            });
            services.AddFtpServer(builder => builder.UseDotNetFileSystem());
            services.AddSingleton<IMembershipProvider>(new LoginMembershipProvider(user, password));
            _services = services.BuildServiceProvider();
            _host = _services.GetRequiredService<IFtpServerHost>();
            _host.StartAsync(CancellationToken.None).Wait();
            // The listener comes up in the background: wait until it takes connections.
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    using (new System.Net.Sockets.TcpClient("127.0.0.1", port))
                        break;
                }
                catch (System.Net.Sockets.SocketException)
                {
                    Thread.Sleep(50);
                }
            }
        }

        public void Dispose()
        {
            _host.StopAsync(CancellationToken.None).Wait();
            _services.Dispose();
        }

        public static void Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.WriteLine("FtpStandIn <folder> [port] [user password]");
                return;
            }
            int port = args.Length > 1 ? int.Parse(args[1]) : 2121;
            string user = args.Length > 3 ? args[2] : null;
            string password = args.Length > 3 ? args[3] : null;
            using (new FtpStandIn(args[0], port, user, password))
            {
                Console.WriteLine("Serving " + args[0] + " on ftp://127.0.0.1:" + port + "/");
                Thread.Sleep(Timeout.Infinite);
            }
        }

        private class LoginMembershipProvider : IMembershipProvider
        {
            private readonly string _user;
            private readonly string _password;

            public LoginMembershipProvider(string user, string password)
            {
                _user = user;
                _password = password;
            }

            public Task<MemberValidationResult> ValidateUserAsync(string username, string password)
            {
                if (_user != null && (username != _user || password != _password))
                    return Task.FromResult(new MemberValidationResult(MemberValidationStatus.InvalidLogin));
                ClaimsIdentity identity = new ClaimsIdentity(new[] { new Claim(ClaimTypes.Name, username) }, "stand-in");
                Console.WriteLine("Login: " + username);
                return Task.FromResult(new MemberValidationResult(MemberValidationStatus.AuthenticatedUser, new ClaimsPrincipal(identity)));
            }
        }
    }
}
