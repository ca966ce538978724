/*
 * Runs the chunked upload and download services from BusinessModule against ChunkStore, an
 * in-memory server that uses 4-byte chunks and checks MD5 hashes. Each test instance gets its own
 * temp directory and container: the constructor creates them and Dispose, which xUnit calls after
 * every test, removes them. Upload is checked through the offsets the store receives and the bytes
 * it commits. Download is checked through the file it writes and through a hash failure after one
 * corrupted chunk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autofac;
using Lanvolia.Common.Helper;
using Lanvolia.Common.Interfaces;
using Lanvolia.WcfClient.Business;
using Lanvolia.WcfClient.Business.Documents;
using Lanvolia.WcfClient.Common.Exceptions;
using Lanvolia.WcfClient.DataAccess.Interfaces;
using Lanvolia.WcfDto.Dtos;
using Xunit;

namespace Lanvolia.Tests.Business
{
    public class ChunkedDocumentTests : IDisposable
    {
        /// <summary>
        /// A new GUID per test instance keeps separate tests and runs from sharing files.
        /// </summary>
        private readonly string _directory = Path.Combine(Path.GetTempPath(), "LanvoliaChunks" + Guid.NewGuid().ToString("N"));
        private readonly ChunkStore _store = new ChunkStore();
        private readonly IContainer _container;

        public ChunkedDocumentTests()
        {
            Directory.CreateDirectory(_directory);
            var builder = new ContainerBuilder();
            builder.RegisterModule<BusinessModule>();
            builder.RegisterType<Md5Hasher>().As<IMd5Hasher>();
            // The store is registered as an instance, so the services under test call the same
            // object whose lists and flags the assertions read.
            builder.RegisterInstance(_store).As<IDocumentUploadServiceAccess>();
            _container = builder.Build();
        }

        public void Dispose()
        {
            _container.Dispose();
            Directory.Delete(_directory, true);
        }

        [Fact]
        public void UploadSendsTheFileInChunksAndCommitsItWithItsHash()
        {
            var path = Path.Combine(_directory, "up.bin");
            File.WriteAllBytes(path, Enumerable.Range(0, 10).Select(i => (byte)i).ToArray());
            var progress = new List<double>();
            Guid? committed = null;

            // The commit callback stores the id it is given. The store keys committed documents by
            // upload identifier, so the lookup below only works if that identifier is what Upload
            // passes on.
            _container.Resolve<IUploadChunkedDocument>().Upload(path, new SyncProgress(progress.Add), id => committed = id);

            // Ten bytes in 4-byte chunks give offsets 0, 4 and 8, and the last chunk holds 2
            // bytes.
            Assert.Equal(new[] { 0L, 4L, 8L }, _store.ChunkOffsets);
            Assert.Equal(File.ReadAllBytes(path), _store.Documents[committed.Value]);
            // Only the last report is checked. 1.0 marks the end of the upload.
            Assert.Equal(1.0, progress.Last());
        }

        [Fact]
        public void DownloadJoinsTheChunksAndChecksTheHash()
        {
            var id = Guid.NewGuid();
            // The stored data is 0, 3, 6 … 27, ten bytes, so the download also takes three chunks.
            _store.Documents[id] = Enumerable.Range(0, 10).Select(i => (byte)(i * 3)).ToArray();
            var path = Path.Combine(_directory, "down.bin");
            var download = _container.Resolve<IDownloadChunkedDocument>();

            download.Download(id, path, new SyncProgress(p => { }));
            Assert.Equal(_store.Documents[id], File.ReadAllBytes(path));

            // The next served chunk gets its first byte inverted. The joined file then hashes
            // differently from the stored bytes, so VerifyDownload answers false and Download must
            // throw.
            _store.CorruptNextChunk = true;
            Assert.Throws<InvalidHashOfDownloadedFileException>(() => download.Download(id, path, new SyncProgress(p => { })));
        }

        /// <summary>
        /// Calls the callback at once on the reporting thread, unlike Progress&lt;T&gt;, which
        /// posts to the captured synchronization context. This way the progress list is complete as
        /// soon as Upload returns.
        /// </summary>
        private class SyncProgress : IProgress<double>
        {
            private readonly Action<double> _report;

            public SyncProgress(Action<double> report)
            {
                _report = report;
            }

            public void Report(double value)
            {
                _report(value);
            }
        }

        /// <summary>A server's document store: takes chunks of 4 bytes, joins them on commit if the hash fits, hands documents out in chunks.</summary>
        private class ChunkStore : IDocumentUploadServiceAccess
        {
            /// <summary>
            /// Sent back as the desired chunk size and used when serving downloads, so both
            /// directions use 4-byte chunks.
            /// </summary>
            private const int ChunkSize = 4;
            /// <summary>
            /// Per upload id, chunks keyed by offset. The SortedDictionary joins them in offset
            /// order on commit whatever order they arrived in, and a chunk sent again at the same
            /// offset replaces the earlier one.
            /// </summary>
            private readonly Dictionary<Guid, SortedDictionary<long, byte[]>> _uploads = new Dictionary<Guid, SortedDictionary<long, byte[]>>();

            public Dictionary<Guid, byte[]> Documents { get; } = new Dictionary<Guid, byte[]>();

            public List<long> ChunkOffsets { get; } = new List<long>();

            public bool CorruptNextChunk { get; set; }

            /// <summary>
            /// The requested size is not checked. Every call opens a new upload id with an empty
            /// chunk set.
            /// </summary>
            public StartedUploadDto StartUpload(long desiredSizeInBytes)
            {
                var id = Guid.NewGuid();
                _uploads[id] = new SortedDictionary<long, byte[]>();
                return new StartedUploadDto { UploadIdentifier = id, DesiredChunkSizeInBytes = ChunkSize };
            }

            public void UploadChunk(UploadChunkPackageDto uploadChunkPackage)
            {
                ChunkOffsets.Add(uploadChunkPackage.Offset);
                // An unknown upload id throws KeyNotFoundException here.
                _uploads[uploadChunkPackage.UploadIdentifier][uploadChunkPackage.Offset] = uploadChunkPackage.Buffer;
            }

            public void CommitUpload(UploadCommitDto uploadCommit)
            {
                var data = _uploads[uploadCommit.UploadIdentifier].Values.SelectMany(b => b).ToArray();
                // A hash that does not match the joined bytes fails the test from inside the
                // commit call, before anything is stored.
                Assert.Equal(new Md5Hasher().CalculateMd5HashForFileData(data), uploadCommit.Md5Hash);
                Documents[uploadCommit.UploadIdentifier] = data;
            }

            public StartedDocumentDownloadDto StartDownload(Guid documentDataId)
            {
                return new StartedDocumentDownloadDto { DocumentDataId = documentDataId, TotalFileSizeInBytes = Documents[documentDataId].Length };
            }

            public DownloadedDocumentChunkPackageDto DownloadChunk(DownloadDocumentChunkPackageDto downloadDocumentChunkPackage)
            {
                var data = Documents[downloadDocumentChunkPackage.DocumentDataId];
                // Skip and Take return fewer bytes at the end. For 10 bytes at offset 8 the buffer
                // holds 2.
                var buffer = data.Skip((int)downloadDocumentChunkPackage.Offset).Take(ChunkSize).ToArray();
                if (CorruptNextChunk)
                {
                    buffer[0] ^= 0xFF;
                    // The flag resets after one chunk, so only a single download is corrupted.
                    CorruptNextChunk = false;
                }

                // HasMoreChunksToDownload turns false once offset plus buffer length reaches the
                // size, as in 8 + 2 = 10 for the last chunk.
                return new DownloadedDocumentChunkPackageDto
                {
                    DocumentDataId = downloadDocumentChunkPackage.DocumentDataId,
                    Offset = downloadDocumentChunkPackage.Offset,
                    Buffer = buffer,
                    HasMoreChunksToDownload = downloadDocumentChunkPackage.Offset + buffer.Length < data.Length
                };
            }

            public bool VerifyDownload(VerifyDocumentDownloadDto verifyDocumentDownload)
            {
                // Compares the client's hash with the hash of the stored bytes, so a chunk altered
                // on the way makes this false.
                return new Md5Hasher().CalculateMd5HashForFileData(Documents[verifyDocumentDownload.DocumentDataId]) == verifyDocumentDownload.Md5Hash;
            }
        }
    }
}
