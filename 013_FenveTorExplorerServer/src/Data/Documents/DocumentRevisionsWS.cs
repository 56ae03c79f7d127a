using System;
using System.Data;
using System.Data.SqlTypes;
using Microsoft.SqlServer.Server;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using FenveTor.EnterpriseService.Contracts.DataContracts;
using FenveTor.ICEdmCIClient;
using FenveTor.ICEdmCIClient.Interop;

namespace FenveTor.ExplorerServer.Data.Documents
{
    /// <summary>
    /// Streams document IDs found by a content search across several vaults as single-column
    /// records. One task per specification feeds a bounded queue, and the enumerator drains it.
    /// After the first full pass the IDs are kept in memory, so later enumerations replay them
    /// without querying again.
    /// </summary>
    public class DocumentRevisionsWS : IDisposable, IEnumerable<SqlDataRecord>
    {
        /// <summary>
        /// Timeout for queue adds. The consumer waits until the queue is completed or the token is
        /// cancelled.
        /// </summary>
        static int i_TryAddTakeTimeOutBlockingCollection_msec  = 240000; // 4 minutes (ICEdmCIC_ICWS_Query.Execute of one document maybe delayed for 15 minutes)
        static int queueStreamCapacity = 512;
        /// <summary>
        /// Each COM fetch asks for twice the queue capacity, for example 512 * 2 = 1024 GUIDs per
        /// call to Next.
        /// </summary>
        static uint guidBufferSize = (uint)(queueStreamCapacity * 2);
        /// <summary>
        /// Sent as the only record when the search finds nothing, so the consumer always gets at
        /// least one row.
        /// </summary>
        static readonly Guid guidID_fake = new Guid("00000000-0000-0000-0000-000000000001");
        static Guid ICEDMCIC_ICWS_Query_CLSID = new Guid("{10EE3762-E66E-41B8-80F3-BFA3A63A8140}");

        int failedTasks = 0;
        int cancelledTasks = 0;
        int scheduledTasks = 0;
        int IDs_processed = 0;
        SqlMetaData smd;

        CancellationTokenSource cts;
        CancellationToken ct;
        Task[] taskList;
        BlockingCollection<Guid> queueIDs;
        /// <summary>
        /// Records every ID handed out by the queue enumerator so the replay enumerator can serve
        /// them again.
        /// </summary>
        List<Guid> downloadedIDs = new List<Guid>();
        bool areIDsDownloaded = false;

        public DocumentRevisionsWS(List<MeridianSpecification> listOfSpec, CancellationTokenSource cancelSrc, string contentSearchKey,
            Action<string> errorSink)
        {
            this.cts = cancelSrc;
            this.ct = cancelSrc.Token;

            smd = new SqlMetaData("GlobalID", SqlDbType.NVarChar, 200);
            queueIDs = new BlockingCollection<Guid>(queueStreamCapacity);
            downloadedIDs = new List<Guid>();
            // One task slot per specification. An empty list gives no tasks, so the queue is
            // completed right after the tasks are counted.
            taskList = new Task[ listOfSpec.Count ];
            var self = this;

            int i = 0;
            foreach (var spec in listOfSpec)
            {
                // A blank server name becomes null, which makes the CLSID lookup use the local
                // machine.
                var serverName = string.IsNullOrWhiteSpace(spec.Server) ? null : spec.Server;
                var dataStore = spec.DataStore;

                // Tasks are created but not started here, so scheduledTasks can be set before any
                // task can decrement it.
                taskList[i] = new Task(() =>
                {
                    object objICWS_Query = null;
                    object objEnum = null;

                    try
                    {
                        // The final true makes a failed CLSID lookup throw instead of returning
                        // null. The catch below then counts it as a failed task.
                        objICWS_Query = Activator.CreateInstance(
                            Type.GetTypeFromCLSID(ICEDMCIC_ICWS_Query_CLSID, serverName, true));

                        ct.ThrowIfCancellationRequested();

                        // The query and its expression interface are the same COM object reached
                        // through two casts, so only objICWS_Query needs releasing.
                        var _Query = (IICCIQuery)objICWS_Query;
                        var _QueryExpression = (IICCIQueryExpression)objICWS_Query;

                        _Query.Connect(dataStore, String.Empty);
                        _QueryExpression.AddContent(contentSearchKey, 0);
                        _Query.SetFlags(5); // ICRESULT_ALLOWMORERESULTS | ICRESULT_DOCUMENTRESULT, just pure Document Number but NOT revision

                        // This can take long (For 14K+ documents ran about 15 minutes)
                        // We do execute in a separate thread but throwing away all the documents
                        // just because of one "for long staying" is wrong
                        
                        _Query.Execute(0);
                        ct.ThrowIfCancellationRequested();

                        IEnumGUID enumGUID = null;
                        _Query.FetchResults(out enumGUID);
                        objEnum = enumGUID;

                        var _enumGuidIDs = (IEnumeratorGUID)enumGUID;
                        _enumGuidIDs.Reset();

                        // Starts nonzero so the loop runs at least once. The loop ends when Next
                        // returns zero items.
                        uint ulFetched = guidBufferSize;
                        Guid[] pGuidIDs = new Guid[ guidBufferSize ];
                        
                        while (ulFetched > 0)
                        {
                            _enumGuidIDs.Next( guidBufferSize, pGuidIDs, out ulFetched);
                            // Stops feeding as soon as any task has failed or been cancelled, so
                            // results from other vaults are cut off too.
                            for (uint j = 0; j < ulFetched && self.ContinueProcessing; j++)
                            {
                                // The result of TryAdd is not checked. An ID that cannot be queued
                                // before the timeout is dropped without notice.
                                queueIDs.TryAdd(pGuidIDs[j], i_TryAddTakeTimeOutBlockingCollection_msec, ct);
                            }
                            ct.ThrowIfCancellationRequested();
                        }
                        return;
                    }
                    catch (OperationCanceledException)
                    {
                        // (Ignore) Task.Wait and TaskCanceledException Error pollute the Debug output
                        // If we don't catch OperationCanceledException, canceling and throwing aren't the same as far 
                        // as the task's status is concerned, see semantic and technical explanation at:
                        // https://stackoverflow.com/a/40231106 
                        //
                        Interlocked.Increment(ref cancelledTasks);
                        // Returning normally here leaves the task in the RanToCompletion state, so
                        // cancellation never reaches WaitAll in Dispose as an exception.
                        return;
                    }
                    catch(Exception exc)
                    {
                        Interlocked.Increment(ref failedTasks);
                        errorSink("ICEdmCIClient error: " + exc.Message);
                        // Rethrowing faults the task. Dispose then rethrows this from WaitAll,
                        // because it is not a TaskCanceledException.
                        throw;
                    }
                    finally
                    {
                        // The last task to finish closes the queue so a waiting TryTake ends at
                        // once instead of waiting out the timeout.
                        Interlocked.Decrement(ref scheduledTasks);
                        // This reads the field again after the decrement rather than using the
                        // value Interlocked returned. Two tasks ending together can both see zero,
                        // and calling CompleteAdding twice is harmless.
                        if(scheduledTasks == 0)
                        {
                            queueIDs.CompleteAdding();
                        }
                        if (objICWS_Query != null)
                            Marshal.ReleaseComObject(objICWS_Query);
                        if (objEnum != null)
                            Marshal.ReleaseComObject(objEnum);
                    }
                }, ct);
                i++;
            }
            // Must be set before the tasks start, or an early-finishing task could decrement from
            // zero and never complete the queue.
            scheduledTasks = taskList.Length;
            if (scheduledTasks == 0)
            {
                queueIDs.CompleteAdding();
            }

            try
            {
                foreach (var task in taskList)
                {
                    // If cancelled midway, the tasks after this point are never started. WaitAll
                    // in Dispose then sees them as unstarted.
                    if (ct.IsCancellationRequested)
                    {
                        break;
                    }
                    task.Start();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Called for every yielded ID, including the fake one. This is why the replay enumerator
        /// also returns the fake ID after an empty search.
        /// </summary>
        void process_out_value(SqlDataRecord sdr, Guid guidID)
        {
            set_SqlDataRecord(sdr, guidID);
            downloadedIDs.Add(guidID);
            IDs_processed++;
        }

        static void set_SqlDataRecord(SqlDataRecord sdr, Guid guidID)
        {
            // Braced uppercase form, for example "{0A1B...}". It fits well within the
            // 200-character column.
            string strDoc = guidID.ToString("B").ToUpper();
            sdr.SetString(0, strDoc);               // SetString(,String) or SetSqlString(,SqlString)
        }


        /// <summary>
        /// Each enumerator reuses a single record instance, so a caller must copy values before
        /// calling MoveNext again.
        /// </summary>
        abstract class EnumeratorCommon
        {
            protected DocumentRevisionsWS owner;
            protected SqlDataRecord sdr;

            public EnumeratorCommon(DocumentRevisionsWS ownerSrc)
            {
                owner = ownerSrc;
                sdr = new SqlDataRecord(ownerSrc.smd);
            }

            public SqlDataRecord Current
            {
                get { return sdr; }
            }
        }

        class QueueEnumerator : EnumeratorCommon, IEnumerator<SqlDataRecord>
        {
            public QueueEnumerator(DocumentRevisionsWS ownerSrc) : base(ownerSrc)
            {
            }

            public bool MoveNext()
            {
                return owner.MoveNext(sdr);
            }
            /// <summary>
            /// Reset does nothing because the queue cannot be rewound. Only an enumerator created
            /// later can replay the IDs.
            /// </summary>
            public void Reset()
            {
                // No reset
            }

            object System.Collections.IEnumerator.Current
            {
                get { return sdr; }
            }

            void IDisposable.Dispose()
            {
            }
        }

        class Enumerator : EnumeratorCommon, IEnumerator<SqlDataRecord>
        {
            int index;

            public Enumerator(DocumentRevisionsWS ownerSrc) : base(ownerSrc)
            {
                Reset();
            }

            object System.Collections.IEnumerator.Current
            {
                get { return sdr; }
            }

            public bool MoveNext()
            {
                // a separate index in while processing
                if (index < owner.downloadedIDs.Count)
                {
                    set_SqlDataRecord(sdr, owner.downloadedIDs[index]);
                    index++;
                    return true;
                }
                return false;
            }

            public void Reset()
            {
                index = 0;
            }

            void IDisposable.Dispose()
            {
            }

        }
        /// <summary>
        /// Takes the next ID from the queue. If none is left and none was ever yielded, it sends
        /// the fake ID once, because IDs_processed is then 1.
        /// </summary>
        bool MoveNext(SqlDataRecord sdr)
        {
            if(ContinueProcessing)
            {
                try
                {
                    // Returns false when the queue is completed and empty, which ends the stream.
                    if (queueIDs.TryTake(out var guidID, Timeout.Infinite, ct))
                    {
                        process_out_value(sdr, guidID);
                        return true;
                    }
                }
                catch (OperationCanceledException)
                {
                }
            }

            // ICEDM/ICIC GetDocument() must become updated to the new Server Guids,
            // when no Ids were found (the table may be empty), we send a fake one, ICIC validation doesn't care.
            // Other than that we close the enumerator.
            if( IDs_processed == 0 )
            {
                process_out_value(sdr, guidID_fake);
                return true;
            }
            // The replay path becomes active only after the queue is fully drained. Enumerators
            // created before that still read the live queue.
            areIDsDownloaded = true; // Now the Enumerator has to work
            return false;
        }

        IEnumerator<SqlDataRecord> create_enumerator()
        {
            if (areIDsDownloaded)
            {
                // Work on queue or on the stored IDs
                return new Enumerator(this);
            }
            else
            {
                return new QueueEnumerator(this);
            }
        }

        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            return create_enumerator();
        }

        public IEnumerator<SqlDataRecord> GetEnumerator()
        {
            return create_enumerator();
        }

        bool ContinueProcessing // Autoexitdispose-on-exception semantics
        {
            // This is not a lock-protected read. It is only a hint to stop early once any task has
            // failed or been cancelled.
            get { return failedTasks == 0 && cancelledTasks == 0; }
        }

        public void Dispose()
        {
            if (taskList != null)
            {
                try
                {
                    // Cancels only if tasks are still running, so disposing after a normal finish
                    // does not touch the token source.
                    if(scheduledTasks != 0 && !cts.IsCancellationRequested)
                    {
                        cts.Cancel();   // User canceled
                    }
                    // Unstarted tasks were created with the token. Once it is cancelled they end
                    // as Canceled, which surfaces as TaskCanceledException here.
                    Task.WaitAll(taskList);
                }
                catch(AggregateException aexc)
                {
                    // Squelching all tasks but none of the cancelled, all others rethrow
                    //
                    foreach (var inexc in aexc.InnerExceptions)
                    {
                        if( !(inexc is TaskCanceledException) )
                        {
                            // Rethrows the whole AggregateException, including any cancellations
                            // inside it, as soon as one inner exception is not a cancellation.
                            throw;
                        }
                    }
                }
                finally
                {
                    taskList = null;
                }
            }
            queueIDs = null;
        }
    }
}
