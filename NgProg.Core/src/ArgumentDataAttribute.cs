/*
 * Marks an option property with its switch prefix, usage text, example and whether it is required;
 * ArgumentsParser and ArgumentsData.UsageDescription read it by reflection.
 */
using System;

namespace NgProg.Core
{
    public class ArgumentDataAttribute : Attribute
    {
        public ArgumentDataAttribute(string switchData, string usage, bool isRequest = true, string example = "")
        {
            SwitchData = switchData;
            Usage = usage;
            IsRequest = isRequest;
            Example = example;
        }

        public string SwitchData { get; private set; }

        public string Usage { get; private set; }

        public string Example { get; private set; }

        public bool IsRequest { get; private set; }
    }
}
