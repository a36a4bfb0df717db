using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Windows.Forms;

using Microsoft.CSharp;
using Microsoft.Win32;

namespace EvvaTo.Exporters.DotNET
{
  /// <summary>
  /// Compila e produce libreria .NET 3.5
  /// </summary>
  public class PxDotNET35FrameworkGenerator : PxDotNETFrameworkGenerator
  {
    /// <summary>
    /// Ctor
    /// </summary>
    public PxDotNET35FrameworkGenerator()
    {
    }

    /// <summary>
    /// Compiles srcFile into a class library named by PrendiNomeDll. Returns true only when
    /// compilation produced no entries, after raising the start event and then one success or one
    /// failure event.
    /// </summary>
    protected override bool CompilaDll(string srcFile)
    {
      string s = "Start build exported library for .NET " + _cfg.FrameworkData.FrameworkVersion + "...";
      RaiseBuildExporting(new BuildEventArgs(s));

      string compilerVersion = "v3.5";
      if (_cfg != null)
        compilerVersion = _cfg.FrameworkData.FrameworkVersion;

      // CompilerVersion picks which installed C# compiler CodeDOM runs. It stays "v3.5" when
      // there is no configuration or no framework was found (Mono's CodeDOM fails on null).
      Dictionary<string, string> providerOptions = new Dictionary<string, string> { { "CompilerVersion", compilerVersion ?? "v3.5" } };
      CodeDomProvider provider = new CSharpCodeProvider(providerOptions);

      string src = srcFile;
      string outputAssembly = PrendiNomeDll(src);

      // configurazione per la compilazione
      CompilerParameters cp = new CompilerParameters();
      cp.GenerateExecutable = false;

      // Native assemblies are: mscorlib.dll, System.dll, System.Data.dll, System.Drawing.dll, System.Windows.Forms.dll, and System.XML.dll.
      cp.ReferencedAssemblies.Add("System.dll");
      // Drawing and Windows Forms are referenced so that generated code using those types
      // compiles.
      cp.ReferencedAssemblies.Add("System.Drawing.dll");
      cp.ReferencedAssemblies.Add("System.Windows.Forms.dll");

      cp.OutputAssembly = outputAssembly;
      cp.CompilerOptions = "/optimize";

      // compilazione nel buffer
      CompilerResults cr = null;
      try
      {
        // Only a single source file is compiled into the output assembly.
        cr = provider.CompileAssemblyFromFile(cp, new string[] { src });
      }
      catch (Exception ex)
      {
        // Exceptions from the compiler call, for example a requested compiler version that is not
        // installed, become a failure event instead of propagating.
        string s1 = "\n" + ex.Message + "\n";
        RaiseBuildExportFailed(new BuildEventArgs(s1));
        return false;
      }
      // The Errors collection also holds warnings, so any warning fails the build too.
      if ((cr.Errors.Count > 0))
      {
        // compilazione fallita visualizza errori
        string s2 = "Failed\n";

        // Display compilation errors.
        foreach (CompilerError ce in cr.Errors)
          s2 += "Error Line number " + ce.Line.ToString() + ", Error Number: " + ce.ErrorNumber + ", '" + ce.ErrorText + ";" + Environment.NewLine + "Line=" + GetLine(src, ce.Line) + Environment.NewLine + Environment.NewLine;

        RaiseBuildExportFailed(new BuildEventArgs(s2));
        return false;
      }
      else
      {
        // compilazione completata visualizza messaggio
        string s3 = "Ok\n";
        RaiseBuildExported(new BuildEventArgs(s3));
        return true;
      }
    }
  }
}
