/*
 * Tests the configurations dialog through its properties, without showing it. ConfigurationName,
 * TargetPath and Defines act on the configuration last added or selected, and Configurations hands
 * back the edited set. CheckConfigurations returns an empty string for a valid set and a message
 * otherwise.
 */
using System.Linq;
using LORDEZO.Core.Project;
using Xunit;

namespace LORDEZO.Tests.Dialogs
{
    public class ProjectConfigurationsFormTests
    {
        [Fact]
        public void AddedConfigurationKeepsItsDefinesAndRenamingTheCurrentOneMovesCurrent()
        {
            ELSAVIAProjectConfigurationsCollection confs = new ELSAVIAProjectConfigurationsCollection();
            confs[0].Name = "Debug";
            confs.Current = "Debug";
            ProjectConfigurationsForm frm = new ProjectConfigurationsForm();
            frm.Configurations = confs.Clone();

            ELSAVIAProjectConfiguration release = frm.AddConfiguration();
            Assert.Equal("Config1", release.Name);
            frm.ConfigurationName = "Release";
            frm.TargetPath = "Out";
            // Define lines come back joined with ";", and a name given without a value gets =1:
            // "SPEED=10\nFAST" becomes "SPEED=10;FAST=1".
            frm.Defines = "SPEED=10\nFAST";
            frm.SelectedConfiguration = frm.Configurations[0];
            // Renaming the selected first entry, the current one, moves Current with it: Debug
            // becomes Test.
            frm.ConfigurationName = "Test";

            ELSAVIAProjectConfigurationsCollection result = frm.Configurations;
            Assert.Equal("", frm.CheckConfigurations());
            Assert.Equal(new[] { "Test", "Release" }, result.Select(c => c.Name).ToArray());
            Assert.Equal("Test", result.Current);
            Assert.Equal("Out", result[1].TargetPath);
            Assert.Equal("SPEED=10;FAST=1", result[1].Conditions.GetDefines());
            // The dialog worked on a copy: the project's set is unchanged until OK.
            Assert.Equal("Debug", confs[0].Name);
            Assert.Single(confs);

            frm.SelectedConfiguration = result[1];
            frm.RemoveConfiguration();
            // The second call leaves Test, the one configuration still in the set.
            frm.RemoveConfiguration();
            Assert.Equal(new[] { "Test" }, frm.Configurations.Select(c => c.Name).ToArray());
        }

        [Fact]
        public void TwoConfigurationsWithTheSameNameAreRefused()
        {
            ProjectConfigurationsForm frm = new ProjectConfigurationsForm();
            frm.Configurations = new ELSAVIAProjectConfigurationsCollection();
            // A new collection already holds one configuration, so the added one is the second.
            frm.AddConfiguration();
            frm.ConfigurationName = "";

            Assert.Contains("[Default]", frm.CheckConfigurations());
        }
    }
}
