/*
 * Maps type names to ELSAVIAObjectsType entries using the default case-sensitive string comparer.
 */
using System;
using System.Collections.Generic;

namespace LORDEZO.Core.Services.Objects
{
    public class ELSAVIAObjectsTypesDictionary : Dictionary<String, ELSAVIAObjectsType>
    {
        
    }
}
