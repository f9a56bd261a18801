/*
 * Encrypts a file with AES-128-OFB through the openssl command line, then writes a fixed header
 * followed by the ciphertext. Ciphertext goes to a ".tmp" file next to the output, which is merged
 * and then deleted.
 */
using System;
using System.Diagnostics;
using System.IO;
namespace wc24encrypt
{
    public class main
    {
        public static void Main(string[] args)
        {
            Console.WriteLine("wc24encrypt by Jan Novak");
            if(args.Length != 3)
            {
                Console.WriteLine("Usage: wc24encrypt <input.bin> <output.bin> <key.bin>");
                Environment.Exit(1);
            }
            string iv = "0AE50A9D24EF9A2872B09A3F13E5406A";
            // Key bytes become uppercase hex without dashes, the form openssl -K expects; bytes
            // 0x1F,0xA0 give "1FA0".
            string key = BitConverter.ToString(File.ReadAllBytes(args[2])).Replace("-", "");
            Process p = new Process();
            // Quotes are stripped so a path cannot break out of its quoted argument.
            ProcessStartInfo psi = new ProcessStartInfo("openssl",$"enc -aes-128-ofb -in \"{args[0].Replace("\"", "")}\" -out \"{args[1].Replace("\"", "")}.tmp\" -K {key} -iv {iv}");
            p.StartInfo = psi;
            Console.WriteLine("Encrypting content...");
            p.Start();
            // The .tmp file is read next, so openssl must finish first.
            p.WaitForExit();
            Console.WriteLine("Adding header...");
            // Resolved against the current working directory.
            byte[] header = File.ReadAllBytes("wc24header.bin");
            byte[] encrypted = File.ReadAllBytes($"{args[1]}.tmp");
            MemoryStream ms = new MemoryStream();
            ms.Write(header,0,header.Length);
            ms.Write(encrypted,0,encrypted.Length);
            File.WriteAllBytes(args[1], ms.ToArray());
            File.Delete($"{args[1]}.tmp");
            Console.WriteLine("Encryption finished.");
        }
    }
}
