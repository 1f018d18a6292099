using System;

namespace Welbevan.IdentityService.Shared.ApiDto
{
    public class GuidIntKeyValuePair
    {
        public Guid Key { get; set; }
        public int Value { get; set; }
    }
}
