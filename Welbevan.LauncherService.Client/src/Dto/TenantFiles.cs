/*
 * Pairs a list of tenant files with a CacheDateTime timestamp; Files has no initializer, so it
 * stays null until set.
 */
using System;
using System.Collections.Generic;

namespace Welbevan.LauncherService.Client.Dto
{
    public class TenantFiles
    {
        public DateTimeOffset CacheDateTime { get; set; }

        public List<TenantFile> Files { get; set; }
    }
}
