using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using FenveTor.EnterpriseService.Common.MetaData;
using FenveTor.EnterpriseService.Common.Supports;
using FenveTor.EnterpriseService.Common.Supports.CommandLineSupports;
using FenveTor.EnterpriseService.Contracts.DataContracts.DmsObjects;
using Xunit;

namespace Enterprise.Tests.EnterpriseServiceCommon
{
    public class CommonSupportsTests
    {
        /// <summary>
        /// Service discovery finds the assembly that carries AssemblyServiceComponent; the host
        /// writes the files that are no service assembly into the ignore list.
        /// </summary>
        [Fact]
        public void DiscoveryFindsServiceComponentAssemblyAndHostWritesIgnoreList()
        {
            string dir = Path.Combine(Path.GetTempPath(), "bc-discovery-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);

            var name = new AssemblyName("Discovered.Services");
            // Save access lets the assembly be written to disk for discovery to load from the
            // folder.
            var builder = AppDomain.CurrentDomain.DefineDynamicAssembly(name, AssemblyBuilderAccess.Save, dir);
            // The constructor is looked up by its (string, Type[]) signature. If that signature
            // changes, GetConstructor returns null.
            var ctor = typeof(AssemblyServiceComponentAttribute).GetConstructor(new[] { typeof(string), typeof(Type[]) });
            builder.SetCustomAttribute(new CustomAttributeBuilder(ctor, new object[] { "test services", new Type[0] }));
            // The module file has the same name as the one given to Save, so manifest and module
            // are one file.
            builder.DefineDynamicModule("Discovered.Services", "Discovered.Services.dll");
            builder.Save("Discovered.Services.dll");
            // This file has a .dll name but is no assembly, so it is expected in the ignore list.
            File.WriteAllText(Path.Combine(dir, "notes.dll"), "not an assembly");

            var log = new List<string>();
            var found = AssemblyDiscoveryHelper.SearchAssembliesForAttributes<AssemblyServiceComponentAttribute>(dir, log.Add, true);

            Assert.Equal(new[] { "Discovered.Services" }, found.Select(a => a.GetName().Name).ToArray());
            var ignored = File.ReadAllLines(Path.Combine(dir, "AssemblyServiceComponentAttribute.ignore"));
            // The ignore list holds full paths in lower case.
            Assert.Contains(Path.Combine(dir, "notes.dll").ToLower(), ignored);
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// A mapping expression names source properties in braces, names with spaces included,
        /// and is evaluated on their values.
        /// </summary>
        [Fact]
        public void MapExpressionEvaluatesOnSourceProperties()
        {
            var sources = new List<DmsMetaData>
            {
                new DmsMetaData(new DmsMetaDataDefinition("Sheet Count") { DataType = DataType.Integer }, 3),
                new DmsMetaData(new DmsMetaDataDefinition("Title") { DataType = DataType.String }, "Plan")
            };
            var target = new DmsMetaDataDefinition("Label") { DataType = DataType.String };

            // {Sheet Count} is 3, and 3 * 2 gives "6", so the result is "Plan" + "-" + "6" =
            // "Plan-6".
            var result = MapExpressionUtils.EvaluateExpression(sources, "{Title} + \"-\" + ({Sheet Count} * 2).ToString()", target);

            Assert.Equal("Plan-6", result.Value);
            // The result carries the target definition itself, not a copy.
            Assert.Same(target, result.MetaData);
        }

        [Fact]
        public void MapExpressionRejectsUnknownPropertyAndWrongResultType()
        {
            var sources = new List<DmsMetaData> { new DmsMetaData(new DmsMetaDataDefinition("Width") { DataType = DataType.Integer }, 1) };

            var ex = Assert.Throws<InvalidOperationException>(() =>
                MapExpressionUtils.EvaluateExpression(sources, "{Height} * 2", new DmsMetaDataDefinition("H")));
            // The unknown property is named in double quotes in the message.
            Assert.Contains("\"Height\"", ex.Message);

            // A comparison yields Boolean, which does not match the Integer target.
            var validation = MapExpressionUtils.ValidateExpression(sources.Select(s => s.MetaData).ToList(), "{Width} > 2", DataType.Integer);
            Assert.False(validation.IsValid);
            Assert.Contains(validation.Errors, e => e.Contains("'Boolean'"));
        }

        /// <summary>
        /// A Long property validates against a Long target, and a LongText property against a
        /// LongText target.
        /// </summary>
        [Fact]
        public void MapExpressionValidatesLongAndLongTextProperties()
        {
            var sources = new List<DmsMetaDataDefinition>
            {
                new DmsMetaDataDefinition("File Size") { DataType = DataType.Long },
                new DmsMetaDataDefinition("Notes") { DataType = DataType.LongText }
            };

            var size = MapExpressionUtils.ValidateExpression(sources, "{File Size}", DataType.Long);
            Assert.True(size.IsValid, string.Join("; ", size.Errors));

            var notes = MapExpressionUtils.ValidateExpression(sources, "{Notes}", DataType.LongText);
            Assert.True(notes.IsValid, string.Join("; ", notes.Errors));
        }

        /// <summary>
        /// The command line of the service's console tools: switches with quoted arguments.
        /// </summary>
        [Fact]
        public void CmdLineInterpreterParsesSwitchesAndArguments()
        {
            // Each argument follows a colon in quotes, and the quotes are stripped.
            var options = CmdLineInterpreter.Interpret("/Exec:\"AAA0954;BBCA0954\" /Width:\"400\" /Help");

            Assert.Equal(new[] { CmdLineSwitchs.Exec, CmdLineSwitchs.Width, CmdLineSwitchs.Help }, options.Select(o => o.Switch).ToArray());
            Assert.Equal("AAA0954;BBCA0954", options[0].Argument);
            Assert.Equal("400", options[1].Argument);
            // A switch with no argument has a null Argument.
            Assert.Null(options[2].Argument);
        }

        [Fact]
        public void CmdLineInterpreterRejectsBadArguments()
        {
            // A non-numeric Height, an Exec without an argument, and text with no switch are all
            // refused.
            Assert.Throws<InvalidDataException>(() => CmdLineInterpreter.Interpret("/Height:\"tall\""));
            Assert.Throws<InvalidDataException>(() => CmdLineInterpreter.Interpret("/Exec"));
            Assert.Throws<InvalidDataException>(() => CmdLineInterpreter.Interpret("just words"));
        }
    }
}
