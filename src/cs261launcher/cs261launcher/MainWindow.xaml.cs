/*
 * Runs the login window. The text boxes copy their text into fields, and the button posts them as
 * a URL-encoded form to the LoginUrl app setting. The reply is read byte by byte into a string and
 * deserialized into LoginResponse. When Status is "success", it starts 261UDPInterface.exe from
 * its own folder with the quoted username, then exits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using Newtonsoft.Json;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;

namespace cs261launcher
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Set only by the TextChanged handlers, so both stay null until their box is edited; the
        /// click handler turns null into an empty string.
        /// </summary>
        string username;
        string password;
        
        public MainWindow()
        {
            InitializeComponent();
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            username = UsernameBox.Text;
        }

        private void TextBox_TextChanged_1(object sender, TextChangedEventArgs e)
        {
            password = PWBox.Text;
        }

        /// <summary>
        /// Maps each byte to the char with the same code, so bytes 0 to 255 become U+0000 to
        /// U+00FF; an empty array gives an empty array.
        /// </summary>
        char[] ByteToChar(byte[] input)
        {
            //Convert from byte to char string
            int i = 0;
            char[] output = new char[input.Length];
            while (i < input.Length) { output[i] = (char)input[i]; i++; }

            return output;
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {  
            //Make HTTP connection
            WebRequest request = WebRequest.Create(ConfigurationManager.AppSettings["LoginUrl"]);
            request.Method = "POST";
            //Set content type
            request.ContentType = "application/x-www-form-urlencoded";

            //Format: username=<string>&password=<string>
            String q = "username=" + Uri.EscapeDataString(username ?? "") + "&password=" + Uri.EscapeDataString(password ?? "");

            // EscapeDataString leaves only ASCII characters, so each char gives one byte and
            // ContentLength matches the bytes written.
            byte[] byteArray = Encoding.ASCII.GetBytes(q);
            request.ContentLength = byteArray.Length;
            WebResponse response;
            try
            {
                Stream dataStream = request.GetRequestStream();
                dataStream.Write(byteArray, 0, byteArray.Length);
                dataStream.Close();

                //Get response
                response = request.GetResponse();
            }
            catch (WebException ex)
            {
                //Server unreachable or error status
                MessageBox.Show(ex.Message);
                return;
            }
            Stream s = response.GetResponseStream();
            byte[] responseBytes;
            using (MemoryStream memoryStream = new MemoryStream())
            {
                s.CopyTo(memoryStream);
                responseBytes = memoryStream.ToArray();
            }

            //Create string with response
            string response_string = new string(ByteToChar(responseBytes));

            //Create object of response
            LoginResponse local_res = JsonConvert.DeserializeObject<LoginResponse>(response_string);

            // A body of JSON null yields null here, and the launch is skipped.
            if (local_res != null)
            {
                //Check for success flag in response
                if (local_res.Status == "success")
                {
                    //Format: c <username>
                    String arguments = "c \"" + (username ?? "").Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";

                    //Get local path
                    String path = System.IO.Path.GetDirectoryName(Assembly.GetAssembly(typeof(MainWindow)).Location);

                    //Local to UDP Interface
                    String interfacePath = path + "\\261UDPInterface.exe";

                    // Backslashes are doubled before quotes are escaped, so the added escapes stay
                    // single; for example, ab"c is passed as c "ab\"c".
                    Process.Start(interfacePath, arguments);
                    // Ends the launcher with code 0 right after starting the interface, without
                    // waiting for it.
                    Environment.Exit(0);

                }
            }
        }
    }
}
