/*
 * Compiles a generated C# source file into a .NET Compact Framework library, finding the
 * framework's install folder in the local machine registry and referencing its System.dll.
 * CompilaDll reports through the base generator's build events: a start event, then a failure
 * event (framework not found, compiler exception, or compile errors listed with their source
 * lines) or a success event, returning the matching bool. _regKeyBase is reset at the start of
 * each call, before any registry lookup.
 */
using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Security.Principal;
using System.Windows.Forms;

using Microsoft.Win32;

namespace EvvaTo.Exporters.DotNET
{
  /// <summary>
  /// Compila .NET 2.0 per CE
  /// </summary>
  public class PxDotNETCF20FrameworkGenerator : PxDotNETFrameworkGenerator
  {
    private string _microsoftRegKey = @"SOFTWARE\Microsoft\";
    private string _wow6432NodeRegKey = @"SOFTWARE\Wow6432Node\Microsoft\";

    /// <summary>
    /// Reassigned at the top of every CompilaDll call, so its empty initial value is never used to
    /// build a key.
    /// </summary>
    private string _regKeyBase = string.Empty;

    /// <summary>
    /// Ctor
    /// </summary>
    public PxDotNETCF20FrameworkGenerator()
    {
    }

    protected override bool CompilaDll(string srcFile)
    {
      RaiseBuildExporting(new BuildEventArgs("Start build exported library for WindowsCE..."));

      _regKeyBase = _microsoftRegKey;
      // A 64-bit process reads the Wow6432Node branch. A 32-bit process reads SOFTWARE\Microsoft
      // directly.
      if (IntPtr.Size == 8)
        _regKeyBase = _wow6432NodeRegKey;

      CodeDomProvider provider = new Microsoft.CSharp.CSharpCodeProvider();

      string src = srcFile;
      string outputAssembly = PrendiNomeDll(src);

      // configurazione per la compilazione
      CompilerParameters cp = new CompilerParameters();
      cp.GenerateExecutable = false;

      string winCEInstallPath = string.Empty;
      RegistryKey rkmachine = Registry.LocalMachine;
      string rKey = string.Empty;

      // "v20" selects the Compact Framework 2.0 key; any other value, including null, falls
      // through to 3.5.
      if (_ceTarget == "v20")
      {
        rKey = _regKeyBase + ".NETCompactFramework\\v2.0.0.0\\InstallRoot";
        rkmachine = rkmachine.OpenSubKey(rKey);

        if (rkmachine == null)
        {
          RaiseBuildExportFailed(new BuildEventArgs("Target framework " + _ceTarget + " non installato"));
          return false;
        }
        // An empty name reads the key's default value, which is expected to hold the install
        // folder.
        winCEInstallPath = (string)rkmachine.GetValue("");
      }
      else
      {
        rKey = _regKeyBase + ".NETCompactFramework\\v3.5.0.0\\InstallRoot";
        rkmachine = rkmachine.OpenSubKey(rKey);

        if (rkmachine == null)
        {
          RaiseBuildExportFailed(new BuildEventArgs("Target framework " + _ceTarget + " non installato"));
          return false;
        }

        winCEInstallPath = (string)rkmachine.GetValue("");
      }

      // Covers an InstallRoot key that exists but whose default value is missing or empty.
      if (String.IsNullOrEmpty(winCEInstallPath))
      {
        RaiseBuildExportFailed(new BuildEventArgs("Target framework " + _ceTarget + " non installato"));
        return false;
      }

      // When a WindowsCE subfolder exists, System.dll is referenced from it; the separator is
      // appended because the reference path is built by plain concatenation.
      string winCEReferencePath = Path.Combine(winCEInstallPath, "WindowsCE");

      if (Directory.Exists(winCEReferencePath))
        winCEInstallPath = winCEReferencePath + Path.DirectorySeparatorChar;

      // aggiunge reference a System.Dll
      cp.ReferencedAssemblies.Add(winCEInstallPath + "System.dll");

      cp.OutputAssembly = outputAssembly;
      // /checked- turns off arithmetic overflow checks; the defined symbols let the source choose
      // CE-specific code with #if.
      cp.CompilerOptions = "/optimize /checked- ";

      cp.CompilerOptions += "/define:TRACE;WindowsCE ";

      // compilazione nel buffer
      CompilerResults cr = null;
      try
      {
        cr = provider.CompileAssemblyFromFile(cp, new string[] { src });
      }
      catch (Exception ex)
      {
        string s1 = "Failed\n" + ex.Message + "\n";
        RaiseBuildExportFailed(new BuildEventArgs(s1));
        return false;
      }
      // cr cannot be null here, because a throwing compile already returned false.
      if ((cr.Errors.Count > 0))
      {
        // compilazione fallita visualizza errori
        string errs = "Failed\n";

        // Display compilation errors.
        foreach (CompilerError ce in cr.Errors)
          errs += "Error Line number " + ce.Line.ToString() + ", Error Number: " + ce.ErrorNumber + ", '" + ce.ErrorText + ";" + Environment.NewLine + "Line=" + GetLine(src, ce.Line) + Environment.NewLine + Environment.NewLine;

        RaiseBuildExportFailed(new BuildEventArgs(errs));
        return false;
      }
      else
      {
        // compilazione completata visualizza messaggio
        string sok = "Ok\n";
        RaiseBuildExported(new BuildEventArgs(sok));
        return true;
      }
    }
  }
}
