// Stand-in for the CAD program itself (RevitHost.exe). It does the host's part and no more:
// loads every .addin manifest in its add-in folder (the AllUsersAddInFolder that the add-in
// utility lists for this program), creates each application named there and calls OnStartup;
// opens a model file (ModelFile); runs one command as a ribbon button would, by assembly and
// class, with picks from the command line; prints the Result and the message; while a window of
// the plug-in is open it goes on as the program does (message loop, Idling, external events);
// then prints what changed in the document and calls OnShutdown.
//   RevitHost.exe [model.xml [Assembly.dll Full.ClassName [pick ...]]]
//   a pick is an element id (12, picked at its location), an element picked at a point
//   (12@1.5,2,0), a point (x,y,z in feet) or several element ids (12+13+14).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.RevitAddIns;

public static class RevitHost
{
    public static int Main(string[] args)
    {
        GiveWindowsFolders();
        UIControlledApplication controlled = new UIControlledApplication(new ControlledApplication());
        UIApplication application = new UIApplication(new Application());
        string folder = AddInFolder();
        List<IExternalApplication> started = new List<IExternalApplication>();
        foreach (XElement addIn in Directory.Exists(folder) ? Directory.GetFiles(folder, "*.addin").SelectMany(f => XElement.Load(f).Elements("AddIn")) : new XElement[0])
        {
            if ((string)addIn.Attribute("Type") != "Application") continue;
            string className = (string)addIn.Element("FullClassName");
            try
            {
                IExternalApplication app = (IExternalApplication)Create(Path.Combine(folder, (string)addIn.Element("Assembly")), className);
                Result result = app.OnStartup(controlled);
                Console.WriteLine("OnStartup " + className + ": " + result);
                if (result != Result.Succeeded) continue;
                started.Add(app);
                application.LoadedApplications.Append(app);
            }
            catch (Exception ex)
            {
                Console.WriteLine("OnStartup " + className + ": " + ex.GetBaseException().Message);
            }
        }
        try
        {
            if (args.Length > 0)
            {
                Document doc = application.OpenAndActivateDocument(args[0]).Document;
                Console.WriteLine("Opened " + args[0] + ": " + doc.Elements.Count() + " elements");
                if (args.Length > 2)
                {
                    Dictionary<int, string> before = doc.Elements.ToDictionary(e => e.Id.IntegerValue, ModelFile.Line);
                    string message = "";
                    Result result = RunCommand((IExternalCommand)Create(args[1], args[2]), application, ref message, args.Skip(3).Select(a => ParsePick(a, doc)).ToArray());
                    Console.WriteLine("Result: " + result);
                    Console.WriteLine("Message: " + message);
                    KeepRunning(application);
                    Dictionary<int, string> after = doc.Elements.ToDictionary(e => e.Id.IntegerValue, ModelFile.Line);
                    foreach (int id in before.Keys.Union(after.Keys).OrderBy(id => id))
                    {
                        if (!after.ContainsKey(id)) Console.WriteLine("- " + before[id]);
                        else if (!before.ContainsKey(id)) Console.WriteLine("+ " + after[id]);
                        else if (before[id] != after[id]) Console.WriteLine("- " + before[id] + Environment.NewLine + "+ " + after[id]);
                    }
                }
            }
            return 0;
        }
        catch (Exception ex)
        {
            Console.WriteLine("Failed: " + ex);
            return 1;
        }
        finally
        {
            foreach (IExternalApplication app in started) Console.WriteLine("OnShutdown " + app.GetType().FullName + ": " + app.OnShutdown(controlled));
        }
    }

    /// <summary>
    /// Runs a command on the active document as a ribbon button does: the picks are what the user
    /// will pick; with TransactionMode.Automatic the host opens a transaction around Execute and
    /// commits it when the command succeeds, else rolls it back. Then, as the program does when
    /// idle, it runs the external events that the command's windows raised.
    /// </summary>
    public static Result RunCommand(IExternalCommand command, UIApplication application, ref string message, params object[] picks)
    {
        Selection.Picks.Clear();
        foreach (object pick in picks) Selection.Picks.Enqueue(pick);
        TransactionAttribute mode = (TransactionAttribute)Attribute.GetCustomAttribute(command.GetType(), typeof(TransactionAttribute));
        using (Transaction transaction = new Transaction(application.ActiveUIDocument.Document, command.GetType().Name))
        {
            bool automatic = mode != null && mode.Mode == TransactionMode.Automatic;
            if (automatic) transaction.Start();
            Result result = command.Execute(new ExternalCommandData(application), ref message, new ElementSet());
            if (automatic)
            {
                if (result == Result.Succeeded) transaction.Commit();
                else transaction.RollBack();
            }
            ExternalEvent.RunPending(application);
            return result;
        }
    }

    /// <summary>
    /// The program goes on while a window of the plug-in is shown: it handles the windows' messages,
    /// raises Idling when they are done and runs the external events that they raised.
    /// </summary>
    private static void KeepRunning(UIApplication application)
    {
        HashSet<System.Windows.Forms.Form> owned = new HashSet<System.Windows.Forms.Form>();
        while (AnyShown(owned))
        {
            System.Windows.Forms.Application.DoEvents();
            application.RaiseIdling();
            ExternalEvent.RunPending(application);
            Thread.Sleep(20);
        }
    }

    /// <summary>
    /// In the program a window closes with its owner. Mono instead takes the owner away and keeps
    /// the owned window Visible, moved off the screen: a window seen owned that has lost its owner
    /// is no longer shown.
    /// </summary>
    private static bool AnyShown(HashSet<System.Windows.Forms.Form> owned)
    {
        List<System.Windows.Forms.Form> open = System.Windows.Forms.Application.OpenForms.Cast<System.Windows.Forms.Form>().ToList();
        owned.UnionWith(open.Where(f => f.Owner != null));
        return open.Any(f => f.Visible && (f.Owner != null || !owned.Contains(f)));
    }

    /// <summary>
    /// Windows gives every program its folders' variables (%WINDIR%, %ProgramData%); this machine has
    /// none, so the host gives each that is unset a folder of the install tree (beside Bin2014),
    /// and the Windows folder has its fonts folder.
    /// </summary>
    public static void GiveWindowsFolders()
    {
        string root = Path.GetDirectoryName(Path.GetFullPath(AppDomain.CurrentDomain.BaseDirectory).TrimEnd(Path.DirectorySeparatorChar));
        foreach (string[] folder in new[] { new[] { "WINDIR", "Windows" }, new[] { "ProgramData", "ProgramData" } })
        {
            if (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable(folder[0]))) continue;
            Environment.SetEnvironmentVariable(folder[0], Directory.CreateDirectory(Path.Combine(root, folder[1])).FullName);
        }
        Directory.CreateDirectory(Path.Combine(Environment.GetEnvironmentVariable("WINDIR"), "fonts"));
    }

    /// <summary>The add-in folder that the add-in utility lists for the program in this folder.</summary>
    private static string AddInFolder()
    {
        string here = Path.GetFullPath(AppDomain.CurrentDomain.BaseDirectory).TrimEnd(Path.DirectorySeparatorChar);
        RevitProduct self = RevitProductUtility.GetAllInstalledRevitProducts().FirstOrDefault(p => p.InstallLocation.TrimEnd(Path.DirectorySeparatorChar) == here);
        return self == null ? null : self.AllUsersAddInFolder;
    }

    private static object Create(string assemblyFile, string className)
    {
        Type type = Assembly.LoadFrom(assemblyFile).GetType(className, true);
        return Activator.CreateInstance(type, true);
    }

    private static object ParsePick(string text, Document doc)
    {
        if (text.Contains('@'))
            return new Reference(doc.GetElement(new ElementId(int.Parse(text.Split('@')[0])))) { GlobalPoint = (XYZ)ParsePick(text.Split('@')[1], doc) };
        if (text.Contains(','))
        {
            double[] v = text.Split(',').Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            return new XYZ(v[0], v[1], v[2]);
        }
        if (text.Contains('+')) return text.Split('+').Select(s => new ElementId(int.Parse(s))).ToList();
        return new ElementId(int.Parse(text));
    }
}
