/*
 * Wraps the AWS SDK S3 client for three jobs: checking that the SDK assembly can be loaded,
 * checking that a key pair can reach a bucket, and uploading a local file in parts. Each call that
 * talks to S3 builds its own client from a region system name and key pair, and disposes it before
 * returning, so calls share no state. The upload starts a multipart upload, sends the file's parts
 * in order, then completes it with the collected part responses, aborting if any step after the
 * start fails.
 */
using System;
using System.Collections.Generic;
using ScanToPDF.AppLib.Logging;
using Amazon;
using Amazon.S3;
using Amazon.S3.Model;
using System.IO;
using ScanToPDF.AppLib.Utils;
using System.Runtime.CompilerServices;

namespace ScanToPDF.Plugin.Cloud.AmazonS3
{
    static class AWSS3API
    {
        /// <summary>
        /// Checks if the AWS S3 client library is intalled on the system
        /// </summary>
        internal static bool IsAmazonS3LibraryPresent()
        {
            try
            {
                // The SDK type is referenced only inside a separate non-inlined method, so a
                // missing assembly fails when that method is compiled and called, which this catch
                // turns into false.
                LoadAmazonS3Library();
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Without this, inlining could pull the SDK reference into the caller, which has no
        /// handler for the load failure.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void LoadAmazonS3Library()
        {
            // The value is unused; only the reference to the SDK type matters.
            RegionEndpoint awsRegionEndpoint = RegionEndpoint.EUWest1;
        }

        /// <summary>
        /// Checks if AWS account credentials can be used to connect to a specificed S3 bucket.
        /// </summary>
        internal static bool TestAccessToAmazonS3(string awsRegionEndpointSystemName, string awsAccessKeyId, string awsSecretAccessKey, string awsBucketName)
        {
            bool result = false;

            try
            {
                // Short 10 second timeouts and 2 retries keep a failing check from blocking for
                // long.
                AmazonS3Config client_config = new AmazonS3Config
                {
                    Timeout = TimeSpan.FromSeconds(10),
                    ReadWriteTimeout = TimeSpan.FromSeconds(10),
                    MaxErrorRetry = 2,
                    RegionEndpoint = RegionEndpoint.GetBySystemName(awsRegionEndpointSystemName)
                };

                using (IAmazonS3 client = new AmazonS3Client(awsAccessKeyId, awsSecretAccessKey, client_config))
                {
                    // False comes back only when the bucket is reported missing; errors such as
                    // rejected credentials reach the caller through the rethrow below.
                    if (client.DoesS3BucketExist(awsBucketName))
                        result = true;
                }
            }
            catch (Exception ex)
            {
                result = false;
                throw;
            }

            return result;
        }

        /// <summary>
        /// Uploads a local file to Amazon S3 using a multipart upload.
        /// </summary>
        internal static void UploadFileToAmazonS3(string awsRegionEndpointSystemName, string awsAccessKeyId, string awsSecretAccessKey, string awsBucketName, string localFilePath, string remoteAwsObjectId)
        {
            AmazonS3Config client_config = new AmazonS3Config()
            {
                Timeout = TimeSpan.FromSeconds(100),
                ReadWriteTimeout = TimeSpan.FromSeconds(300),
                MaxErrorRetry = 4,
                RegionEndpoint = RegionEndpoint.GetBySystemName(awsRegionEndpointSystemName)
            };

            using (IAmazonS3 client = new AmazonS3Client(awsAccessKeyId, awsSecretAccessKey, client_config))
            {
                List<UploadPartResponse> uploadResponses = new List<UploadPartResponse>();

                InitiateMultipartUploadRequest initiateRequest = new InitiateMultipartUploadRequest { BucketName = awsBucketName, Key = remoteAwsObjectId };
                // The UploadId in this response ties every part, the completion and any abort to
                // this one upload.
                InitiateMultipartUploadResponse initMultpartResponse = client.InitiateMultipartUpload(initiateRequest);

                try
                {
                    // 5MB is the smallest part size = 5 * (2^20) Bytes = 5 MB;
                    long contentLength = new FileInfo(localFilePath).Length;
                    // 5 * 2^20 = 5,242,880 bytes per part.
                    long partSize = 5 * (long)Math.Pow(2, 20);

                    long filePosition = 0;
                    // Part numbers start at 1. A 12 MB file gives parts at offsets 0, 5 MB and 10
                    // MB, the third with 2 MB left in the file. An empty file sends no parts.
                    for (int i = 1; filePosition < contentLength; i++)
                    {
                        UploadPartRequest uploadRequest = new UploadPartRequest
                        {
                            BucketName = awsBucketName,
                            Key = remoteAwsObjectId,
                            UploadId = initMultpartResponse.UploadId,
                            PartNumber = i,
                            PartSize = partSize,
                            FilePosition = filePosition,
                            FilePath = localFilePath
                        };

                        uploadResponses.Add(client.UploadPart(uploadRequest));

                        filePosition += partSize;
                    }

                    CompleteMultipartUploadRequest completeRequest = new CompleteMultipartUploadRequest
                    {
                        BucketName = awsBucketName,
                        Key = remoteAwsObjectId,
                        UploadId = initMultpartResponse.UploadId
                    };
                    // The part ETags let S3 join the parts into the final object.
                    completeRequest.AddPartETags(uploadResponses);

                    client.CompleteMultipartUpload(completeRequest);
                }
                catch (Exception ex)
                {
                    AbortMultipartUploadRequest abortMPURequest = new AbortMultipartUploadRequest
                    {
                        BucketName = awsBucketName,
                        Key = remoteAwsObjectId,
                        UploadId = initMultpartResponse.UploadId
                    };
                    // Aborting drops the parts already stored, so a failed upload does not leave
                    // an unfinished upload behind. A failure of the start call itself happens
                    // outside this try, so there is then no upload to abort.
                    client.AbortMultipartUpload(abortMPURequest);

                    throw;
                }
            }
        }
    }
}
