/*
 * Downloads an HTTP response body into a caller's stream and can report progress as a percentage.
 * DownloadDataAsync streams the body once the headers arrive. When both a progress sink and a
 * Content-Length exist, it routes the body through Copy. Copy checks its arguments and hands off
 * to InternalCopy, which reports the running byte total after each write.
 */
using System.Net.Http;
using System.IO;
using System.Threading.Tasks;
using System;
using System.Threading;

namespace BrataNor.Helper;

public static class HttpClientProgressExtensions {
    public static async Task DownloadDataAsync(this HttpClient client, string requestUrl, Stream destination, IProgress<float>? progress = default, CancellationToken cancellationToken = default) {
        // ResponseHeadersRead returns before the body is buffered, so the body can be copied piece
        // by piece while progress is reported.
        using var response = await client.GetAsync(requestUrl, HttpCompletionOption.ResponseHeadersRead, cancellationToken);
        // A non-success status throws before anything is written to the destination.
        response.EnsureSuccessStatusCode();

        var contentLength = response.Content.Headers.ContentLength;

        using (var download = await response.Content.ReadAsStreamAsync(cancellationToken)) {
            // no progress... no contentLength... very sad
            if (progress is null || !contentLength.HasValue) {
                // Without a sink or a known length, no percentage can be computed, so the body is
                // copied with no reports at all.
                await download.CopyToAsync(destination, cancellationToken);
                return;
            }

            // Such progress and contentLength much reporting Wow!
            var progressWrapper = new Progress<long>(totalBytesRead => progress.Report(GetProgressPercentage(totalBytesRead, contentLength.Value)));
            await download.Copy(destination, 81920, progressWrapper, cancellationToken);
        }

        float GetProgressPercentage(float currentBytes, float totalBytes) => (currentBytes / totalBytes) * 100f;
    }
    /// <summary>
    /// The checks run synchronously before any task exists, so bad arguments throw at the call
    /// itself and not from the returned task.
    /// </summary>
    public static Task Copy(this Stream source, Stream destination, int bufferSize, IProgress<long>? progress = default, CancellationToken cancellationToken = default) {
        if (bufferSize < 0)
            throw new ArgumentOutOfRangeException(nameof(bufferSize));
        if (source is null)
            throw new ArgumentNullException(nameof(source));
        if (!source.CanRead)
            throw new InvalidOperationException($"'{nameof(source)}' is not readable.");
        if (destination == null)
            throw new ArgumentNullException(nameof(destination));
        if (!destination.CanWrite)
            throw new InvalidOperationException($"'{nameof(destination)}' is not writable.");

        return InternalCopy(source, destination, bufferSize, progress, cancellationToken);
    }

    private static async Task InternalCopy(this Stream source, Stream destination, int bufferSize, IProgress<long>? progress = default, CancellationToken cancellationToken = default) {
        var buffer = new byte[bufferSize];
        long totalBytesRead = 0;
        int bytesRead;

        // Loops until a read returns 0, which marks the end of the source.
        while ((bytesRead = await source.ReadAsync(buffer, 0, buffer.Length, cancellationToken)) != 0) {
            await destination.WriteAsync(buffer, 0, bytesRead, cancellationToken);

            totalBytesRead += bytesRead;
            // Reports the running total, not the chunk size, so two reads of 81920 and 1000 report
            // 81920 and then 82920.
            progress?.Report(totalBytesRead);
        }
    }
}
