// stand-in for the game's web servers: the update file, the more-games list and the redeem code check, on 127.0.0.1
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public static class GameServers
{
    // Starts listening on a free port; returns the GAME_HOSTS map of the hosts the game names.
    public static string Start()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        new Thread(() => { while (true) { TcpClient c = listener.AcceptTcpClient(); Task.Run(() => Answer(c)); } }) { IsBackground = true }.Start();
        string to = "=127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
        return "203.0.113.10" + to + ",redeem.example" + to;
    }

    static void Answer(TcpClient client)
    {
        using (client)
        {
            NetworkStream stream = client.GetStream();
            StreamReader reader = new StreamReader(stream);
            string path = reader.ReadLine().Split(' ')[1].Split('?')[0];
            while (!string.IsNullOrEmpty(reader.ReadLine())) { }
            string body =
                // update file {updataURL}/625.txt: version (above the phone's 1), then the apk address
                path.StartsWith("/android_updata/") && path.EndsWith("/625.txt") ? "2\nhttp://203.0.113.10/android_updata/625.apk\n" :
                // more-games list (MoreGameManager): "id,url" a line
                path == "/android_google_1/" ? "1,http://www.studio.example/game1\n2,http://www.studio.example/game2\n3,http://www.studio.example/game3\n" :
                // redeem: no code exists, every one is refused as unknown
                path == "/usecodess.php" ? "{\"state\":1003}" : null;
            byte[] data = Encoding.UTF8.GetBytes(body ?? "not found");
            byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + (body == null ? "404 Not Found" : "200 OK") +
                "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: " + data.Length + "\r\nConnection: close\r\n\r\n");
            stream.Write(head, 0, head.Length);
            stream.Write(data, 0, data.Length);
        }
    }
}
