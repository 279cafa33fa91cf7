// Stand-in for the IGS FTP mirrors SP3Gate downloads from, which can't be reached here: an anonymous
// FTP server on 127.0.0.1 serving a local folder laid out as the mirrors are (pub/products/WWWW/,
// pub/igs/products/WWWW/, pub/gps/products/WWWW/, pub/igs/data/YYYY/DDD/). The NuGet package
// FubarDev.FtpServer does the serving.
using System;
using System.Threading;
using FubarDev.FtpServer;
using FubarDev.FtpServer.FileSystem.DotNet;
using Microsoft.Extensions.DependencyInjection;

namespace FtpServer
{
    public sealed class FtpStandIn : IDisposable
    {
        readonly IServiceProvider services;
        readonly IFtpServerHost host;

        /// <summary>Serves <paramref name="root"/> to anonymous users on 127.0.0.1:<paramref name="port"/>.</summary>
        public FtpStandIn(string root, int port)
        {
            ServiceCollection collection = new ServiceCollection();
            collection.Configure<DotNetFileSystemOptions>(o => o.RootPath = root);
            collection.Configure<FtpServerOptions>(o => { o.ServerAddress = "127.0.0.1"; o.Port = port; });
            collection.AddFtpServer(builder => builder.UseDotNetFileSystem().EnableAnonymousAuthentication());
            services = collection.BuildServiceProvider();
            host = services.GetRequiredService<IFtpServerHost>();
            // Run off the caller's synchronization context, which may be a window's.
            System.Threading.Tasks.Task.Run(() => host.StartAsync(CancellationToken.None)).Wait();
        }

        public void Dispose()
        {
            System.Threading.Tasks.Task.Run(() => host.StopAsync(CancellationToken.None)).Wait();
            // A connection still closing may change its features while the package disposes them.
            try { (services as IDisposable)?.Dispose(); }
            catch (InvalidOperationException) { }
        }

        /// <summary>FtpServer ROOT PORT: serves until the process is stopped.</summary>
        public static void Main(string[] args)
        {
            using (new FtpStandIn(args[0], int.Parse(args[1])))
            {
                Console.WriteLine("Serving " + args[0] + " on ftp://127.0.0.1:" + args[1]);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
