/*
 * Holds detected codes, sorted by string key, each paired with a from version, a to version and an
 * operation.
 */
using System.Collections.Generic;
using Ralsaza.Common.Setup.Enumerations;
using System;

namespace Ralsaza.Common.Setup
{
    public class OperationStatus
    {
        public SortedList<string, (Version from, Version to, Operation operation)> DetectedCodes { get; set; } = new SortedList<string, (Version from, Version to, Operation operation)>();
    }
}
