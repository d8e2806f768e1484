/*
 * Wraps a binary file into an image made of an 8-byte header (payload length, then the byte sum of
 * the payload, each as four little-endian bytes) followed by the unchanged file contents.
 */
using System;
using System.IO;

namespace MCU_MackCD
{
    class Program
    {
        static void Main(string[] args)
        {
            string path = "mcu.bin";
            string imagePath= "mcu_v_.img";
            // Both paths change only when at least two arguments are given, so a single argument
            // is ignored.
            if(args.Length>=2)
            {
                path= args[0];
                imagePath= args[1];    
            }
            if (File.Exists(path))
            {
                using (FileStream fread=new FileStream(path,FileMode.Open))
                {
                    int i;
                    int sum = 0;
                    // Bytes 0-7 hold the header and the payload is read in from offset 8.
                    byte[] buffer = new byte[fread.Length + 8];
                    buffer[0]=(byte)(fread.Length);
                    buffer[1] = (byte)(fread.Length>>8);
                    buffer[2] = (byte)(fread.Length>> 16);
                    buffer[3] = (byte) (fread.Length>> 24);
                    fread.Read(buffer, 8, (int)fread.Length);
                    for (i = 0; i < fread.Length; i++)
                    {
                        sum += buffer[i+8];
                    }
                    // For example, payload 01 02 FF sums to 258, which is stored as 02 01 00 00.
                    buffer[4]= (byte)(sum );
                    buffer[5] = (byte)(sum>> 8);
                    buffer[6] = (byte)(sum >>16);
                    buffer[7] = (byte)(sum >> 24);
                    using (FileStream fwrite=new FileStream(imagePath,FileMode.Create))
                    {
                        fwrite.Write(buffer,0,buffer.Length);
                    }
                }
            }
            else
            {
                // No image is written when the input file is missing.
                Console.WriteLine("不存在文件" + path);
            }
        }
    }
}
