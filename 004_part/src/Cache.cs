/*
 * Keeps master tables in a process-wide in-memory dictionary. Each table is filled from a protobuf
 * file under the temporary cache folder, or from GameApi.GetProto when that file is absent, stale
 * or unreadable; a download also rewrites the file and its ".rev" companion. The
 * download_masters_master table, fetched by LoadDownloadMastersMaster, supplies per-table
 * versions: a file is reused only when its rev is at least that version, and tables cached under
 * an older version are dropped after a refresh. Loads finish through callbacks, so callers poll
 * IsPrepared until a table appears or HasError is set.
 */
using System;
using System.Linq;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Ixvorio.GProject.Client.Messages;
using Newtonsoft.Json;
using Ixvorio.GProject.Client.Models;

public static class Cache
{
    public const int kaiju_master_element_id_max_count = 5;
    public const int kaiju_master_max_rank = 6;

    public static GameApi GameApi;
    public static LocalFileDeserializer LocalFileDeserializer;

    /// <summary>
    /// Set by any failed network request in LoadMaster or LoadKaijuDataForElement and cleared only
    /// by ResetError. It is shared by all tables, so one failure is seen by every poller.
    /// </summary>
    public static bool HasError { get; private set; }

    // hashsetはスレッドセーフではないのでlockをかける。
    private static readonly HashSet<string> isLoading = new HashSet<string>();
    /// <summary>
    /// Maps a table name, or a baseName_optionId key, to its loaded object. It is also the lock
    /// object guarding isLoading and revs.
    /// </summary>
    private static readonly Dictionary<string, object> cache = new Dictionary<string, object>();
    /// <summary>
    /// Version each table had in the version list when it entered memory, compared after every
    /// version refresh to find stale tables.
    /// </summary>
    private static readonly Dictionary<string, int> revs = new Dictionary<string, int>();

    /// <summary>
    /// Names listed here are never read from or written to disk, and LoadMaster fetches them again
    /// even when they are already in memory.
    /// </summary>
    private static readonly string[] notCacheOnFile = new string[]
    {
        "download_masters_master",
    };

    private static Dictionary<string, DownloadMastersMaster> DownloadMastersMaster = null;
    private static DateTime? LastDownloadMastersMasterLoaded = null;
    private static readonly TimeSpan MasterCheckInterval = TimeSpan.FromHours(1);
    public static void ResetError()
    {
        HasError = false;
    }

    public static T[] GetMaster<T>(string tableName) where T : class
    {
        lock (cache)
        {
            // Returns null both when the table is missing and when the stored object is not a T[].
            return cache.ContainsKey(tableName) ? cache[tableName] as T[] : null;
        }
    }

    /// <summary>
    /// Skips names already in flight or already cached, then tries the local file and falls back to
    /// the network. errorMessage is called only when downloaded bytes fail to deserialize; a
    /// network failure only sets HasError.
    /// </summary>
    public static void LoadMaster<T>(string tableName, Action<string> errorMessage) where T : class
    {
        if (GameApi == null) throw new Exception("GameApi not found.");
        lock (cache)
        {
            if (isLoading.Contains(tableName))
            {
                Debug.Log("Cache:Already queued to load:" + tableName);
                return;
            }

            if (cache.ContainsKey(tableName))
            {
                if (!notCacheOnFile.Contains(tableName))
                {
                    Debug.Log("Cache:Already loaded:" + tableName);
                    return;
                }
            }

            Debug.Log("Cache:Add to loading:" + tableName);
            // This entry is removed in CacheOnMemory, or by LoadDownloadMastersMaster when the version
            // list fails, so any other failed load leaves the name here until ResetLoading clears it,
            // and further requests for it are ignored until then.
            isLoading.Add(tableName);
        }

        Action<byte[]> onFinishDoCache = proto => DeserializeAndCache<T>(tableName, proto, errorMessage);
        Action onNotFound = () => GameApi.GetProto(tableName,
            onFinishDoCache,
            e =>
            {
                Debug.Log($"==================================={e.ErrorMessage}=================================");

                HasError = true;
            });

        LoadLocalFile<T>(tableName, onNotFound);
    }

    private static void CacheOnMemory<T>(string tableName, T x)
    {
        lock (cache)
        {
            Debug.Log("Cache.Loaded:" + tableName);
            isLoading.Remove(tableName);
            cache[tableName] = x;

            // If the version list is not loaded or does not name this table, no rev is recorded
            // and LoadDownloadMastersMaster never treats the table as stale.
            if (DownloadMastersMaster != null && DownloadMastersMaster.ContainsKey(tableName))
            {
                revs[tableName] = DownloadMastersMaster[tableName].Version;
            }
        }
    }

    static void LoadLocalFile<T>(string tableName, Action onNotFound) where T : class
    {
        if (notCacheOnFile.Contains(tableName))
        {
            onNotFound();
            return;
        }

        if (!CacheDir.Exists)
        {
            // Creating the folder here lets DeserializeAndCache write into it when onNotFound
            // leads to a download.
            Directory.CreateDirectory(CacheDir.FullName);
        }

        var cacheFile = GetCacheFile(tableName);

        var cleanCache = new Action(() =>
        {
            Debug.Log("Cache:Failed to load");
            cacheFile.Delete();
            onNotFound();
        });

        try
        {
            if (!cacheFile.Exists)
            {
                onNotFound();
                return;
            }

            // One handler covers a stale rev, a null or rejected result and a deserializer
            // failure: the data file is deleted and the table is downloaded.
            var onFailedToLoad = cleanCache;

            // フォルダに値を保存しているので、そこからロードできるか確認。
            if (!HasLatestRev(tableName))
            {
                onFailedToLoad();
                return;
            }

            LocalFileDeserializer.DeserializObject<T>(
                cacheFile,
                obj =>
                {
                    if (obj == null) onFailedToLoad();
                    else
                    {
                        // A PowerCoreCostMaster table with any row at Level 0 is rejected like a
                        // null result. For example, rows with levels 1, 2 and 0 cause the file to
                        // be deleted and fetched again.
                        if (obj is PowerCoreCostMaster[] && ((PowerCoreCostMaster[])(object)obj).Any(x => x.Level == 0))
                        {
                            onFailedToLoad();
                        }
                        else
                        {
                            CacheOnMemory(tableName, obj);
                        }
                    }
                },
                onFailedToLoad);
        }
        catch (Exception e)
        {
            // Any exception from the file checks or from the deserializer call also falls back to
            // a download after deleting the file.
            Debug.Log(e);
            cacheFile.Delete();
            onNotFound();
        }
    }

    /// <summary>
    /// Stores the downloaded bytes on disk unless the table is excluded, then deserializes those
    /// same bytes. On failure errorMessage receives tableName, and the name stays in isLoading.
    /// </summary>
    static void DeserializeAndCache<T>(string tableName, byte[] proto, Action<string> errorMessage) where T : class
    {
        Debug.Log("DeserializeAndCache start table=" + tableName);

        Action clearCache = () =>
        {
            Debug.Log("Cache:Failed to load");

            if (errorMessage != null)
            {
                errorMessage(tableName);
            }
        };

        if (!notCacheOnFile.Contains(tableName))
        {
            Action cleanCache = () =>
            {
                Debug.Log("Cache:Failed to load");
                var cachedFile = GetCacheFile(tableName);

                cachedFile.Delete();

                if (errorMessage != null)
                {
                    errorMessage(tableName);
                }
            };


            // Removing the old file and rev first matters because OpenWrite does not truncate. If
            // the table is not in the version list, WriteRev writes nothing, HasLatestRev later
            // returns false, and the table is downloaded again.
            DeleteCacheFile(tableName);
            WriteRev(tableName);
            var cacheFile = GetCacheFile(tableName);
            using (var writer = new BinaryWriter(cacheFile.OpenWrite()))
            {
                writer.Write(proto);
            }

            // Once the file has been written, a failed deserialize also deletes it so the bad
            // bytes are not reused.
            clearCache = cleanCache;
        }

        LocalFileDeserializer.DeserializObject<T>(
            proto,
            obj =>
            {
                if (obj == null) clearCache();
                else
                {
                    if (obj is PowerCoreCostMaster[] && ((PowerCoreCostMaster[])(object)obj).Any(x => x.Level == 0))
                    {
                        clearCache();
                    }
                    else
                    {
                        CacheOnMemory(tableName, obj);
                    }
                }
            },
            clearCache);
    }

    /// <summary>
    /// A missing rev file, unparsable text or an I/O error all give false. With rev 3: latest 4
    /// gives false, latest 3 gives true, and an unloaded version list (latest 0) accepts any
    /// number.
    /// </summary>
    static bool HasLatestRev(string tableName)
    {
        try
        {
            var rev = GetRevFile(tableName);
            using (var reader = rev.OpenText())
            {
                var revNum = reader.ReadToEnd();
                int revN = int.Parse(revNum);
                return revN >= GetLatestVersion(tableName);
            }
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Returns 0 when the version list is not loaded or does not name the table.
    /// </summary>
    private static int GetLatestVersion(string tableName)
    {
        if (DownloadMastersMaster == null)
        {
            return 0;
        }

        return DownloadMastersMaster.ContainsKey(tableName) ? DownloadMastersMaster[tableName].Version : 0;
    }

    static FileInfo GetRevFile(string tableName)
    {
        var file = GetCacheFile(tableName);
        // The rev sits beside the data file as "<table>.protobuf.rev".
        return new FileInfo(file.FullName + ".rev");
    }

    static FileInfo GetCacheFile(string tableName)
    {
        return new FileInfo(Path.Combine(CacheDir.FullName, tableName + ".protobuf"));
    }

    static DirectoryInfo CacheDir
    {
        get
        {
            var cacheDirPath = System.IO.Path.Combine(Application.temporaryCachePath,
                "tables");
            DirectoryInfo dir = new DirectoryInfo(cacheDirPath);
            return dir;
        }
    }

    static void WriteRev(string tableName)
    {
        if (DownloadMastersMaster == null || !DownloadMastersMaster.ContainsKey(tableName)) return;

        var rev = GetRevFile(tableName);
        // DeserializeAndCache deletes the old rev before this runs, so the number is written into
        // a fresh file.
        using (var revWriter = new StreamWriter(rev.OpenWrite()))
        {
            revWriter.WriteLine(GetLatestVersion(tableName));
        }
    }

    /// <summary>
    /// Keys the result as baseName_optionId, so ("x", 3) becomes "x_3". It does not check whether
    /// the key is already cached, writes no file, and a failure leaves the key in isLoading.
    /// </summary>
    public static void LoadKaijuDataForElement<T>(string baseName, int optionId)
    {
        if (GameApi == null) throw new Exception("GameApi not found.");
        var cacheName = baseName + "_" + optionId;
        lock (cache)
        {
            if (isLoading.Contains(cacheName)) return;

            isLoading.Add(cacheName);
        }
        GameApi.GetKaijuDataForElementId<T>(optionId,
            x => CacheOnMemory(cacheName, x),
            e =>
            {
                Debug.Log($"==================================={e}=================================");
                HasError = true;
            });
    }

    public static bool IsPrepared(params string[] tableNames)
    {
        lock (cache)
        {
            // The log is only a diagnostic for the first name that is neither cached nor loading;
            // the result depends only on the cache, and an empty list gives true.
            if (tableNames.Any(x => !cache.ContainsKey(x) && !isLoading.Contains(x))) Debug.LogError("Not loading:" + tableNames.First(x => !cache.ContainsKey(x) && !isLoading.Contains(x)));
            return tableNames.All(x => cache.ContainsKey(x));
        }
    }

    /// <summary>
    /// Removes the memory entry and both files but leaves revs untouched, which keeps the
    /// enumeration over revs.Keys in LoadDownloadMastersMaster valid while this is called.
    /// </summary>
    static bool DeleteCache(string key)
    {
        lock (cache)
        {
            if (cache.ContainsKey(key))
            {
                Debug.Log("Cache:Remove:" + key);
                cache.Remove(key);
            }

            DeleteCacheFile(key);

            return false;
        }
    }

    static void DeleteCacheFile(string tableName)
    {
        var revFile = GetRevFile(tableName);
        if (revFile.Exists)
        {
            revFile.Delete();
        }

        var cacheFile = GetCacheFile(tableName);

        if (cacheFile.Exists)
        {
            cacheFile.Delete();
        }
    }

    public static void DeleteAllCache()
    {
        lock (cache)
        {
            Debug.Log("Cache:Clear");
            // revs and isLoading are not cleared here.
            cache.Clear();

            var files = CacheDir.GetFiles("*", SearchOption.AllDirectories);
            foreach (var file in files)
            {
                file.Delete();
            }
        }
    }

    /// <summary>
    /// Coroutine that refreshes the version list at most once per MasterCheckInterval. The
    /// timestamp is set before loading, so a failed attempt also counts. It polls once per yielded
    /// frame until the table arrives or a failure is seen.
    /// </summary>
    public static IEnumerator LoadDownloadMastersMaster(Action updateMessage, Action<string> errorMessage, Action onFinish = null, bool IsMissionTop = false)
    {
        const string tableName = "download_masters_master";
        if (LastDownloadMastersMasterLoaded.HasValue && LastDownloadMastersMasterLoaded.Value > DateTime.Now.Subtract(MasterCheckInterval))
        {
            if (onFinish != null)
            {
                onFinish();
            }
            yield break;
        }

        LastDownloadMastersMasterLoaded = DateTime.Now;

        lock (cache)
        {
            // Dropping the old copy makes IsPrepared wait for the new download instead of
            // returning at once.
            cache.Remove(tableName);
        }

        var loadFailed = false;
        LoadMaster<DownloadMastersMaster>(tableName, name =>
        {
            loadFailed = true;
            if (errorMessage != null) errorMessage(name);
        });

        while (!IsPrepared(tableName))
        {
            if (loadFailed || HasError)
            {
                lock (cache)
                {
                    isLoading.Remove(tableName);
                }

                // When loadFailed is set, errorMessage was already called through LoadMaster. Only
                // the HasError path, which may come from another table's request, resets the flag
                // and reports here.
                if (!loadFailed)
                {
                    ResetError();
                    if (errorMessage != null) errorMessage(tableName);
                }

                yield break;
            }

            yield return null;
        }

        // Duplicate MasterName values would make ToDictionary throw.
        DownloadMastersMaster = GetMaster<DownloadMastersMaster>(tableName).ToDictionary(x => x.MasterName);

        lock (cache)
        {
            bool hasUpdate = false;
            // Example: revs["a"] is 2 and the list now says 3, so "a" is removed from memory and
            // disk and the next LoadMaster downloads it.
            foreach (var key in revs.Keys.Where(key => revs[key] < GetLatestVersion(key)))
            {
                DeleteCache(key);
                hasUpdate = true;
            }
            
            // When IsMissionTop is set and a table was dropped, updateMessage runs instead of
            // onFinish.
            if (IsMissionTop && hasUpdate)
            {
                // 初回にアップデートがあった場合はメッセージを表示。
                if (updateMessage != null)
                {
                    updateMessage();
                }

                yield break;
            }
        }

        if (onFinish != null)
        {
            onFinish();
        }
    }

    /// <summary>
    /// Calls onFinish only when no version list was loaded within the interval; it neither loads
    /// nor updates the timestamp.
    /// </summary>
    public static void CheckDownloadMastersMaster(Action onFinish)
    {
        if (LastDownloadMastersMasterLoaded.HasValue && LastDownloadMastersMasterLoaded.Value > DateTime.Now.Subtract(MasterCheckInterval)) return;

        if (onFinish == null) return;

        onFinish();
    }

    /// <summary>
    /// Logs any names still pending, then clears them so they can be requested again. A request
    /// still in flight can still store its result through CacheOnMemory.
    /// </summary>
    public static void ResetLoading()
    {
        if (isLoading.Any())
        {
            Debug.LogError("Not empty:" + string.Join(",", isLoading.ToArray()));
        }

        Debug.Log("Cache:Clear isLoading");
        isLoading.Clear();
    }
}
