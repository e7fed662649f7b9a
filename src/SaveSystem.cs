/*
 * Saves and loads game, options and meta progression state as AES-encrypted JSON files under
 * Application.persistentDataPath. Each save serializes with JsonUtility and creates a new Aes
 * instance. It writes that instance's random IV unencrypted at the start of the file, then writes
 * the JSON through a CryptoStream keyed with _savedKey. Each load reads the IV back from the first
 * bytes and decrypts the rest with the same key. A missing file yields a new default object.
 */
using System.IO;
using System.Security.Cryptography;
using System.Threading;
using UnityEngine;

public static class SaveSystem
{
    /// <summary>
    /// The single key used by every save and load; a file can only be read back with the key that
    /// wrote it.
    /// </summary>
    private static readonly byte[] _savedKey =
    {
        0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00
    };
    
    /// <summary>
    /// Shared by the non-threaded methods, each of which overwrites it; the threaded save uses a
    /// local stream instead.
    /// </summary>
    private static FileStream _dataStream;
    
    /// <summary>
    /// Writes to the full path the caller gives, after a 500 ms sleep on the calling thread. If any
    /// step throws, a file at path, possibly half written, is deleted before the exception is
    /// rethrown.
    /// </summary>
    public static void SaveGameStateWithJsonThreaded(GameStateSave gss, string path)
    {
        try
        {
            Thread.Sleep(500);

            var aesAlgorithm = Aes.Create();
            var IV = aesAlgorithm.IV;
            
            var dataStream = new FileStream(path, FileMode.Create);
            // The IV precedes the ciphertext in plain form; the loaders read exactly IV.Length
            // bytes, 16 for AES, before decrypting.
            dataStream.Write(IV, 0, IV.Length);

            var cryptoStream = new CryptoStream(dataStream,
                aesAlgorithm.CreateEncryptor(_savedKey, aesAlgorithm.IV), CryptoStreamMode.Write);
            
            var json = JsonUtility.ToJson(gss);

            var  writer = new StreamWriter(cryptoStream);
            writer.Write(json);

            // Closing the StreamWriter flushes it and closes the CryptoStream, which writes the
            // final padded block and closes the file stream; the later Close calls find them
            // already closed.
            writer.Close();
            cryptoStream.Close();
            dataStream.Close();
        }
        catch (System.Exception e)
        {
            if (File.Exists(path))
            {
                Debug.Log("SERIALIZATION FAILED, DELETE THIS FILE - " + path);
                File.Delete(path);
            }
            throw e;
        }
    }
    
    public static void SaveGameStateWithJson(GameStateSave gss, string nameSaveState)
    {
        var persistentDataPath = Application.persistentDataPath;
        // For the name slot1 the path is persistentDataPath/slot1.sav; FileMode.Create replaces
        // any earlier file.
        var path = persistentDataPath + "/" + nameSaveState + ".sav";

        var aesAlgorithm = Aes.Create();
        var IV = aesAlgorithm.IV; 

        _dataStream = new FileStream(path, FileMode.Create);
        _dataStream.Write(IV, 0, IV.Length); 
        
        var cryptoStream = new CryptoStream(_dataStream, 
            aesAlgorithm.CreateEncryptor(_savedKey, aesAlgorithm.IV), CryptoStreamMode.Write);

        string json = JsonUtility.ToJson(gss);

        var writer = new StreamWriter(cryptoStream);
        writer.Write(json);
        
        writer.Close();
        cryptoStream.Close();
        _dataStream.Close();
    }

    public static void SaveOptionsStateWithJson(OptionsStateSave oss, string nameSaveState)
    {
        var persistentDataPath = Application.persistentDataPath;
        // Options use the .config extension, so they cannot collide with a .sav of the same name.
        var path = persistentDataPath + "/" + nameSaveState + ".config";

        var aesAlgorithm = Aes.Create();
        var IV = aesAlgorithm.IV;

        _dataStream = new FileStream(path, FileMode.Create);
        _dataStream.Write(IV, 0, IV.Length);
        
        var cryptoStream = new CryptoStream(_dataStream, 
            aesAlgorithm.CreateEncryptor(_savedKey, aesAlgorithm.IV), CryptoStreamMode.Write);
        
        string json = JsonUtility.ToJson(oss);
        
        var writer = new StreamWriter(cryptoStream);
        writer.Write(json);
        
        writer.Close();
        cryptoStream.Close();
        _dataStream.Close();
    }

    public static void SaveMetaProgressionWithJson(MetaProgressionSave metaProgressionSave)
    {
        var persistentDataPath = Application.persistentDataPath;
        // Meta progression always uses the one file name metaProgression.sav.
        var path = persistentDataPath + "/metaProgression.sav";

        var aesAlgorithm = Aes.Create();
        var IV = aesAlgorithm.IV;

        _dataStream = new FileStream(path, FileMode.Create);
        _dataStream.Write(IV, 0, IV.Length);

        var cryptoStream = new CryptoStream(_dataStream,
            aesAlgorithm.CreateEncryptor(_savedKey, aesAlgorithm.IV), CryptoStreamMode.Write);

        string json = JsonUtility.ToJson(metaProgressionSave);

        var writer = new StreamWriter(cryptoStream);
        writer.Write(json);

        writer.Close();
        cryptoStream.Close();
        _dataStream.Close();
    }
    
    public static GameStateSave LoadGameStateWithJson(string nameSaveState)
    {
        var persistentDataPath = Application.persistentDataPath;
        var path = persistentDataPath + "/" + nameSaveState + ".sav";

        if (File.Exists(path))
        {
            _dataStream = new FileStream(path, FileMode.Open);

            var aesAlgorithm = Aes.Create();
            // Only the IV length comes from the new Aes instance; the IV itself is read from the
            // file.
            var IV = new byte[aesAlgorithm.IV.Length]; 
            _dataStream.Read(IV, 0, IV.Length); 
            
            var cryptoStream = new CryptoStream(_dataStream,
                aesAlgorithm.CreateDecryptor(_savedKey, IV), CryptoStreamMode.Read);
            
            var reader = new StreamReader(cryptoStream);
            string json = reader.ReadToEnd();
            _dataStream.Close();

            return JsonUtility.FromJson<GameStateSave>(json);
        }

        // A missing file returns a fresh GameStateSave, so callers get defaults rather than null.
        return new GameStateSave();
    }

    public static OptionsStateSave LoadOptionsStateWithJson(string nameSaveState)
    {
        var persistentDataPath = Application.persistentDataPath;
        var path = persistentDataPath + "/" + nameSaveState + ".config";

        if (File.Exists(path))
        {
            _dataStream = new FileStream(path, FileMode.Open);
            
            var aesAlgorithm = Aes.Create();
            var IV = new byte[aesAlgorithm.IV.Length]; 
            _dataStream.Read(IV, 0, IV.Length); 
            
            var cryptoStream = new CryptoStream(_dataStream,
                aesAlgorithm.CreateDecryptor(_savedKey, IV), CryptoStreamMode.Read);
            
            var reader = new StreamReader(cryptoStream);
            var json = reader.ReadToEnd();
            _dataStream.Close();

            return JsonUtility.FromJson<OptionsStateSave>(json);
        }
        
        return new OptionsStateSave();
    }
    
    public static MetaProgressionSave LoadMetaProgressionWithJson()
    {
        var persistentDataPath = Application.persistentDataPath;
        var path = persistentDataPath + "/metaProgression.sav";
        
        if(File.Exists(path))
        {
            _dataStream = new FileStream(path, FileMode.Open);
            
            var aesAlgorithm = Aes.Create();
            var IV = new byte[aesAlgorithm.IV.Length]; 
            _dataStream.Read(IV, 0, IV.Length); 
            
            var cryptoStream = new CryptoStream(_dataStream,
                aesAlgorithm.CreateDecryptor(_savedKey, IV), CryptoStreamMode.Read);
            
            var reader = new StreamReader(cryptoStream);
            var json = reader.ReadToEnd();
            _dataStream.Close();
            
            return JsonUtility.FromJson<MetaProgressionSave>(json);
        }

        return new MetaProgressionSave();
    }
}
