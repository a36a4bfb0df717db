/*
 * Declares the code generator contract and two parse-outcome delegates that take only a sender. A
 * generator is bound to a project and exposes references, a syntax name and syntax XML. It
 * generates from framework definitions and settings, parses lists of lines into functions and
 * variable names, and answers per-line tests for comments and function definitions.
 */
using System.Collections.Generic;
using LORDEZO.Core.CodeCompletion;
using LORDEZO.Core.Project;
using LORDEZO.Core.Project.Functions;
using LORDEZO.Core.Services.Settings;

namespace LORDEZO.Core.CodeGenerator
{
    public delegate void ParseAborted(object sender);
    public delegate void ParseCompleted(object sender);

    public interface IVTBCodeGenerator
    {
        ELSAVIAProjectManager Project { get; set; }
        ELSAVIAReferencesCollection References { get; }
        
        string SyntaxName { get; }
        string SyntaxXml { get; }

        bool Generate(FrameworkDefs defs, ELSAVIACodeGeneratorSettings settings);
        
        ELSAVIAFunctionsCollection ParseCodeForFunctions(List<string> lines);
        List<string> ParseCodeForVariables(List<string> lines);

        void UpdateSystemFunctionsForSyntax();
        
        PxCodeCompletionDataCollection GetKeywordsCompletionData();

        bool IsCommantLine(string txt);
        bool IsFunctionLineDefinition(string txt);
    }

    public interface IVTBParseCodeProvider
    {
        void Parse(IList<string> lines);
    }
}
