// Test helper: runs the program's forms on one UI thread, feeds scans as standard-input lines,
// and answers the message dialogs the code opens, keeping their texts.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using EVSAZO;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace LANRERO.Tests
{
    static class Ui
    {
        /// <summary>
        /// The program reads scans from Console.In, so ReadLine blocks until a test queues a line.
        /// The other read methods keep TextReader's defaults.
        /// </summary>
        class KuyrukOkuyucu : TextReader
        {
            public readonly BlockingCollection<string> Satirlar = new BlockingCollection<string>();
            public override string ReadLine() { return Satirlar.Take(); }
        }

        static readonly KuyrukOkuyucu girdi = new KuyrukOkuyucu();
        /// <summary>
        /// Every UI action goes through this queue and runs on one STA thread, so all forms share a
        /// single message loop.
        /// </summary>
        static readonly BlockingCollection<Action> isler = new BlockingCollection<Action>();
        public static readonly List<string> Mesajlar = new List<string>();
        /// <summary>
        /// This is the answer given to message boxes that show btnHayir. The others get OK.
        /// </summary>
        public static DialogResult SoruCevabi = DialogResult.Yes;
        /// <summary>Called on the UI thread for every other modal dialog the code opens; the test fills and closes it.</summary>
        public static Action<Form> Diyalog;

        static Ui()
        {
            Console.SetIn(girdi);
            BlockingCollection<Action> kuyruk = isler;
            // The thread is a background thread so the test process can exit while it waits on the
            // queue.
            Thread t = new Thread(() => { foreach (Action is_ in kuyruk.GetConsumingEnumerable()) is_(); }) { IsBackground = true };
            // Windows Forms needs a single-threaded apartment.
            t.SetApartmentState(ApartmentState.STA);
            t.Start();
            Run(() =>
            {
                // A Windows Forms timer ticks only on a thread that pumps messages. A modal
                // dialog's own loop pumps them, so open dialogs get answered every 50 ms.
                System.Windows.Forms.Timer zamanlayici = new System.Windows.Forms.Timer { Interval = 50 };
                zamanlayici.Tick += (s, e) => DiyaloglariCevapla();
                zamanlayici.Start();
            });
        }

        /// <summary>Runs the action on the UI thread and waits for it.</summary>
        public static void Run(Action action)
        {
            Exception hata = null;
            using (ManualResetEventSlim bitti = new ManualResetEventSlim())
            {
                // The finally always releases the waiter, even when the action throws. Calling Run
                // from the UI thread would block forever, because the queued action sits behind
                // the running one.
                isler.Add(() => { try { action(); } catch (Exception ex) { hata = ex; } finally { bitti.Set(); } });
                bitti.Wait();
            }
            // An exception from the UI thread is thrown again on the caller's thread, with the
            // original kept as the inner exception.
            if (hata != null)
                throw new Exception("UI: " + hata.Message, hata);
        }

        /// <summary>One scan: a line on the program's standard input; waits until the UI thread has handled it.</summary>
        public static void Scan(string barkod)
        {
            girdi.Satirlar.Add(barkod);
            // This is a fixed pause, not a signal. It gives the standard-input reader time to take
            // the line before pending messages are pumped.
            Thread.Sleep(300);
            Run(() => Application.DoEvents());
        }

        static void DiyaloglariCevapla()
        {
            // The list is copied first because closing a form while enumerating OpenForms would
            // change the collection.
            foreach (Form form in new List<Form>(EnumerateForms()))
            {
                if (form is frmMessagaBox && form.Visible)
                {
                    Label etiket = (Label)Field(form, "lblMesaj");
                    Mesajlar.Add(etiket.Text);
                    // Setting DialogResult closes a form shown with ShowDialog. A visible btnHayir
                    // marks a yes/no question.
                    form.DialogResult = ((Button)Field(form, "btnHayir")).Visible ? SoruCevabi : DialogResult.OK;
                }
                else if (form.Modal && form.Visible && Diyalog != null)
                    Diyalog(form);
            }
        }

        static IEnumerable<Form> EnumerateForms()
        {
            foreach (Form form in Application.OpenForms)
                yield return form;
        }

        /// <summary>
        /// Private fields declared on a base type are not returned for the derived type, so each
        /// level is searched in turn.
        /// </summary>
        public static object Field(object nesne, string ad)
        {
            for (Type tip = nesne.GetType(); tip != null; tip = tip.BaseType)
            {
                FieldInfo alan = tip.GetField(ad, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (alan != null)
                    return alan.GetValue(nesne);
            }
            throw new MissingFieldException(nesne.GetType().Name, ad);
        }

        public static void Invoke(object nesne, string metot, params object[] argumanlar)
        {
            // An unknown name leaves GetMethod returning null. Exceptions from the method arrive
            // wrapped in TargetInvocationException.
            nesne.GetType().GetMethod(metot, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(nesne, argumanlar);
        }

        /// <summary>The local settings file the program keeps beside itself.</summary>
        public static void YerelDosyayiSil()
        {
            string dosya = Path.Combine(Path.Combine(clsTools.Path, "data"), "LANRERO.sdf");
            // A missing file is not an error.
            if (File.Exists(dosya))
                File.Delete(dosya);
        }
    }
}
