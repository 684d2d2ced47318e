/*
 * Reads an array size from the console, fills an int array with seeded pseudo-random values, then
 * sorts it twice and times each run: once with one bubble sort, and once by bubble-sorting two
 * halves in parallel and merging them. The static field x carries the size from RNGPrompt to the
 * sequential sort and to Merge, so RNGPrompt must run first. RuntimeCalc leaves its formatted time
 * in tempstring, which Main copies into sequential or parallel right after each timed run.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace RNG_Bubble_Sort
{
    class Program
    {
        /// <summary>
        /// Array length read by RNGPrompt, later used as the sequential sort's element count and as
        /// Merge's output length.
        /// </summary>
        public static long x;
        /// <summary>
        /// Last time string built by RuntimeCalc, overwritten on every call, including the one
        /// inside doParallelWork.
        /// </summary>
        public static string tempstring;
        public static string sequential;
        public static string parallel;
        static void Main(string[] args)
        {
            int[] randomNums = RNGPrompt();
            // Cloned before any sorting so the parallel run gets the same unsorted values.
            int[] Parallel = (int[])randomNums.Clone();

            //call the sorting algo in each method
            Console.WriteLine("Timer Started...");
            Stopwatch SequentialWatch = new Stopwatch();
            SequentialWatch.Start();
            bubbleSort(randomNums,x);
            SequentialWatch.Stop();
            print(randomNums);
            RuntimeCalc(SequentialWatch, randomNums);
            sequential = tempstring;
            // Waits for console input so the results stay visible before the parallel run starts.
            Console.Read();
            Console.WriteLine("Timer Started...");
            SequentialWatch = new Stopwatch();
            SequentialWatch.Start();
            doParallelWork(Parallel);
            SequentialWatch.Stop();
            print(Parallel);
            RuntimeCalc(SequentialWatch, Parallel);
            parallel = tempstring;
            Console.Read();
            Console.WriteLine("Sequential Runtime: " + sequential);
            Console.WriteLine("Parallel Runtime: " + parallel);
  
            Console.Read();
        }
        public static int[] RNGPrompt()
        {
            int LOWER_BOUND = 0;
            int UPPER_BOUND = 2000000000;
            try
            {

                Console.Write("How large would you like the array to be?  ");
                string userInput = Console.ReadLine();
                // Convert.ToInt64 throws on non-numeric or out-of-range text; the handler prints a
                // message and rethrows.
                x = Convert.ToInt64(userInput);
            }
            catch (Exception)
            {

                Console.WriteLine("ONLY ENTER INT64 NUMBERS!!!!!!");
                throw;
            }
            // A fixed seed gives the same sequence for a given size on every run.
            int seed = 0;
            int[] arrayrng = new int[x];

            Random randomNumber = new Random(seed);
            for (int i = 0; i < arrayrng.Length; i++)
            {
                // The upper bound is exclusive, so values fall in 0 to 1999999999.
                arrayrng[i] = randomNumber.Next(LOWER_BOUND, UPPER_BOUND);
            }

            return arrayrng;
        }

        public static string RuntimeCalc(Stopwatch stopwatch, int[] randomNums)
        {
            TimeSpan ts = stopwatch.Elapsed;
            // Example: 1h 2m 3s 45ms formats as "01:02:03:045"; TotalHours is used so runs over a
            // day keep their full hour count.
            tempstring = String.Format("{0:00}:{1:00}:{2:00}:{3:000}", (int)ts.TotalHours, ts.Minutes, ts.Seconds, ts.Milliseconds);
            Console.WriteLine("Runtime " + tempstring);
            Console.Write("Sorted:");
            Console.WriteLine("Runtime " + tempstring);

            return tempstring;
        }
        /// <summary>
        /// Sorts the first arraySize elements ascending in place; each outer pass moves the largest
        /// remaining value to index arraySize-i-1.
        /// </summary>
        public static void bubbleSort(int[] array, long arraySize)
        {
            for (int i = 0; i < (arraySize - 1); i++)
            {
                int j, temp;
                bool flag = false;
                for (j = 0; j < arraySize - i - 1; j++)
                {
                    if (array[j] > array[j + 1])
                    {
                        temp = array[j];
                        array[j] = array[j + 1];
                        array[j + 1] = temp;
                        flag = true;
                    }
                }

                // A pass with no swaps means the range is sorted, so already-sorted input finishes
                // after one pass.
                if (!flag)
                {
                    break;
                }
            }
        }
        public static void doParallelWork(int[] randomNums)
        {
            int arrsize = randomNums.Length;
            // With an odd length the second half is larger, e.g. 5 splits into 2 and 3.
            int front = arrsize / 2;

            int[] subArr1 = randomNums.Take(front).ToArray();
            int[] subArr2 = randomNums.Skip(front).ToArray();

           var options = new ParallelOptions();
           options.MaxDegreeOfParallelism = 2;
            Console.WriteLine("Timer Started...");
            Stopwatch ParallelWatch = new Stopwatch();
            ParallelWatch.Start();
            // Parallel.Invoke returns only after both sorts finish, so Merge reads fully sorted
            // halves.
            Parallel.Invoke(options,
                () => bubbleSort(subArr1, front),
                () => bubbleSort(subArr2, (randomNums.Length - front))
                );


            int[] sortednumbs = Merge(subArr1, front, subArr2, (randomNums.Length - front));
            // Copies the merged result back so the caller's array ends up sorted.
            Array.Copy(sortednumbs, randomNums, arrsize);
            ParallelWatch.Stop();

            RuntimeCalc(ParallelWatch, sortednumbs);
        }
        /// <summary>
        /// Merges two ascending arrays; the result has length x, so size1 plus size2 must equal x.
        /// </summary>
        public static int[] Merge(int[] a1, int size1, int[] a2, int size2) //join these arrays together
        {
            int i = 0;
            int j = 0;
            int k = 0;
            int[] a = new int[x];
            while (i != size1 || j != size2)
            {
                // Takes from a1 while a2 is used up or a1's head is not larger, so ties go to a1
                // first; a1 {1,4} and a2 {2,3} give 1, 2, 3, 4.
                while (i != size1 && (j == size2 || a1[i] <= a2[j]))
                {
                    a[k] = a1[i];
                    k++;
                    i++;
                }
                while (j != size2 && (i == size1 || a2[j] <= a1[i]))
                {
                    a[k] = a2[j];
                    k++;
                    j++;
                }
            }
            return a;
        }


        /// <summary>
        /// Writes all values on one line separated by " | ", with no trailing newline.
        /// </summary>
        public static void print(int[] array)
        {
            for(int i = 0; i < array.Length; i++)
            {
                Console.Write(array[i] + " | ");
            }
        }
        
    }
   
}
