/*
 * Holds the available data generators and the one currently selected as active.
 */
using System.Collections.Generic;
using SACommon.Interface;

namespace Generator.Context
{
    internal class GenerationContext
    {
        public IEnumerable<ISADataGenerator> Generators { get; set; }
        public ISADataGenerator ActiveGenerator { get; set; }
    }
} 
