/*
 * Times resizing every .jpg in one folder, first one file at a time and then across threads, and
 * prints the speedup and per-core efficiency. Both runs share the file list and Resize, so only
 * the scheduling differs.
 */
using System;
using System.IO;
using System.Drawing;
using System.Threading.Tasks;
using System.Diagnostics;

namespace ProofOfConcept
{
    class Program
    {
        static void Main(string[] args)
        {
            string[] fileList = Directory.GetFiles(@"../../Images/", "*.jpg");

            Stopwatch watch = new Stopwatch();
            watch.Start();
            SerialExecution(fileList);
            watch.Stop();

            // ElapsedMilliseconds is whole milliseconds, and converting to float makes the later
            // division fractional.
            float serialPerf = Convert.ToSingle(watch.ElapsedMilliseconds);

            watch.Restart();
            ParallelExecution(fileList);
            watch.Stop();

            float parallelPerf = Convert.ToSingle(watch.ElapsedMilliseconds);


            Console.WriteLine("Serial Performance {0} mili saniye \t Parallel Perfomance {1} mili saniye", serialPerf, parallelPerf);

            // For example, 800 ms serial over 200 ms parallel gives 4, and a parallel time of 0
            // yields infinity or NaN.
            float speedUp = serialPerf / parallelPerf;
            Console.WriteLine("SpeedUp {0}", speedUp);
            // A speedup of 4 on 8 logical processors gives 0.5.
            double efficiency = speedUp / Environment.ProcessorCount;
            Console.WriteLine("Efficiency {0} (% {1})", efficiency, efficiency * 100);
            Console.WriteLine("Scalability bu örneğimizde ne yazıkki test edilemedi");
            
        }

         static void SerialExecution(string[] fileList)
        {
            foreach (string s in fileList)
            {
                Resize(s);
            }

        }

        static void  ParallelExecution(string[] fileList)
        {
            Parallel.ForEach(fileList, s => Resize(s));
            
        }
        static void Resize(string fileName)
        {
            Image i = Image.FromFile(fileName);

            // Each side grows by 1.4 and is rounded, so 100 px becomes 140.
            int w = Convert.ToInt32(i.Width * 1.4);
            int h = Convert.ToInt32(i.Height * 1.4);

            Bitmap b = new Bitmap(i, new System.Drawing.Size(w, h));
            // The enlarged bitmap is dropped at once, so only the cost of making it is measured.
            b.Dispose();
            i.Dispose();

        }
    }
}
