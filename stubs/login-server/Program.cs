// Stand-in for the game's login server, which is no part of this project:
// answers the launcher's login form with the JSON that LoginResponse reads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json;

namespace cs261launcher
{
    /// <summary>
    /// Listens on the first argument's prefix and answers each request with JSON: a POST whose form
    /// credentials match a later username:password argument gets success, its 1-based position, and
    /// a new random token and session; anything else gets fail.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            //Accounts: username:password, numbered from 1
            List<String[]> accounts = args.Skip(1).Select(a => a.Split(new[] { ':' }, 2)).ToList();

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(args[0]);
            listener.Start();

            while (true)
            {
                HttpListenerContext context = listener.GetContext();

                //Format: username=<string>&password=<string>
                Dictionary<String, String> form = new Dictionary<String, String>();
                String body = new StreamReader(context.Request.InputStream).ReadToEnd();
                foreach (String pair in body.Split('&'))
                {
                    String[] field = pair.Split(new[] { '=' }, 2);
                    if (field.Length == 2)
                    {
                        form[Uri.UnescapeDataString(field[0])] = Uri.UnescapeDataString(field[1]);
                    }
                }
                String username, password;
                form.TryGetValue("username", out username);
                form.TryGetValue("password", out password);
                int id = accounts.FindIndex(a => a.Length == 2 && a[0] == username && a[1] == password) + 1;

                //Success with a new token and session, else fail
                bool success = context.Request.HttpMethod == "POST" && id > 0;
                object reply = new { Status = "fail" };
                if (success)
                {
                    reply = new { Status = "success", ID = id.ToString(), Token = Guid.NewGuid().ToString("N"), Session = Guid.NewGuid().ToString("N") };
                }
                Console.WriteLine(username + ": " + (success ? "success" : "fail"));

                byte[] bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(reply));
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }
    }
}
