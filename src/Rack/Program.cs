/*
 * Asks for a fresh Rack.txt through a file handshake, then keeps a backup in step with it. It
 * reads a folder path from Path_FamilyHotel.txt and creates an empty Rack.ask there. It then polls
 * for up to about 20 seconds until that file is gone. If Rack.txt exists it replaces Rack.bak;
 * otherwise Rack.bak, if present, is restored as Rack.txt.
 */
using System;
using System.IO;
using System.Threading;

namespace Rack
{
    class Program
    {
        static void Main(string[] args)
        {
            try
            {
                // check and read path file
                if (!System.IO.File.Exists(".\\Path_FamilyHotel.txt"))
                {
                    throw new Exception("Fichier 'Path_FamilyHotel.txt' non trouvé.");
                }

                // Trailing newlines are trimmed so a path saved as "C:\Data\r\n" becomes "C:\Data"
                // and passes Directory.Exists.
                string Path = System.IO.File.ReadAllText(".\\Path_FamilyHotel.txt").TrimEnd('\r', '\n');

                if (!System.IO.Directory.Exists(Path))
                {
                    throw new Exception(string.Format("Chemin {0} invalide.", Path));
                }

                // create and send file ask 
                System.IO.File.Delete(System.IO.Path.Combine(Path, "Rack.ask"));

                // The using block closes the handle at once, leaving an empty marker file.
                using (FileStream askFile = File.Create(System.IO.Path.Combine(Path, "Rack.ask")))
                {
                }

                // wait for rack
                int i = 0;

                // Stops when Rack.ask disappears or after 20 one-second sleeps.
                while ((System.IO.File.Exists(System.IO.Path.Combine(Path, "Rack.ask")) && (i < 20)))
                {
                    System.Threading.Thread.Sleep(1000);
                    i ++;
                }

                // close after 20 sec anyway

                System.IO.File.Delete(System.IO.Path.Combine(Path, "Rack.ask"));

                if (!System.IO.File.Exists(System.IO.Path.Combine(Path, "Rack.txt")))
                {
                    if ((System.IO.File.Exists(System.IO.Path.Combine(Path, "Rack.bak"))))
                    {
                        System.IO.File.Copy(System.IO.Path.Combine(Path, "Rack.bak"), System.IO.Path.Combine(Path, "Rack.txt"));
                    }
                }
                else
                {
                    // Rack.bak is deleted first because File.Copy without overwrite throws if the
                    // target exists.
                    System.IO.File.Delete(System.IO.Path.Combine(Path, "Rack.bak"));
                    System.IO.File.Copy(System.IO.Path.Combine(Path, "Rack.txt"), System.IO.Path.Combine(Path, "Rack.bak"));

                }

            }
            catch(Exception e)
            {
                // Every failure, including a missing path file, ends here as a message box.
                System.Windows.Forms.MessageBox.Show(e.Message, "Erreur");
            }
        }
    }
}
