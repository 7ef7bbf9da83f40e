/*
 * Stored set of translated resource strings for one country and culture, with a fingerprint value
 * and a key-to-text dictionary that KleosDbContext converts for storage.
 */
using System;
using System.Collections.Generic;

namespace Kleos.Mobile.Storage.Entities
{
    public class Translation
    {
        public Guid Id { get; set; }
        public string Country { get; set; }
        public string Culture { get; set; }
        public string Fingerprint { get; set; }
        public Dictionary<string, string> Resources { get; set; }
    }
}
