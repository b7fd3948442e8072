/*
 * Keeps downloaded language JSON as files named by language code in a local folder under the app's
 * persistent data path. VerifyUpdate reads the language code from the incoming JSON and writes the
 * text to that code's file, creating the folder on first save. GetLocalLanguageModel reads a saved
 * file back into a LanguageModel. Every file path goes through GetJsonPathName, which rejects
 * codes that would resolve outside the folder.
 */
using UnityEngine;
using System.IO;
using LitJson;

namespace BriroTia
{
    public class LanguageFile
    {
        private string locFilePath = Application.persistentDataPath + "/local/";

        public LanguageFile()
        {

        }

        public void VerifyUpdate(string jsonText)
        {
            LanguageModel remote = LitJson.JsonMapper.ToObject<LanguageModel>(jsonText);

            if(IsExistingFile(remote.Language))
            {
                LanguageModel local = GetLocalLanguageModel(remote.Language);
                // Writes under the code stored in the local copy when that copy parses, otherwise
                // under the remote code. A local file that fails to parse is overwritten.
                ReplaceJsonFile(local != null ? local.Language : remote.Language, jsonText );
            }
            else
            {
                CreateDirectory(locFilePath);
                CreateJsonFile(remote.Language, jsonText);
            }
        }

        public LanguageModel GetLocalLanguageModel(string languageCode)
        {
            try
            {
                using(StreamReader reader = new StreamReader(GetJsonPathName(languageCode)))
                {
                    string json = reader.ReadToEnd();

                    LanguageModel language = LitJson.JsonMapper.ToObject<LanguageModel>(json);

                    return language;
                }
            }
            catch(System.Exception e)
            {
                UnityEngine.Debug.LogWarning( e.Message );
            }

            return null;
        }

        /// <summary>
        /// Paths are built by plain concatenation, so the folder should end with a separator. For
        /// example, "/data/local" with "en" gives "/data/localen.json".
        /// </summary>
        public void SetLocFilePath(string filePath)
        {
            locFilePath = filePath;
        }
        
        private bool IsExistingDirectory(string path)
        {
            if(Directory.Exists(path) == true)
            {
                return true;
            }
            return false;
        }

        private void CreateDirectory(string path)
        {
            if(IsExistingDirectory(path) == false)
            {
                Directory.CreateDirectory(path);
            }
        }
        

        private void CreateJsonFile(string languageCode, string jsonText)
        {
            using(StreamWriter file = new StreamWriter(GetJsonPathName( languageCode )))
            {
                file.WriteLine(jsonText);
            }
             
        }
        
        private void ReplaceJsonFile(string languageCode, string jsonText)
        {
            File.WriteAllText(GetJsonPathName(languageCode), jsonText);
        }

        private bool IsExistingFile(string language)
        {
            if(File.Exists( GetJsonPathName( language ) ))
            {
                return true;
            }
            return false;
        }

        private string GetJsonPathName(string languageCode)
        {
            string path = locFilePath + languageCode + ".json";
            if(IsInsideLocFolder(path) == false)
            {
                throw new System.ArgumentException("Invalid language code: " + languageCode);
            }
            return path;
        }

        private bool IsInsideLocFolder(string path)
        {
            // An empty folder setting is treated as the current directory.
            string basePath = string.IsNullOrEmpty(locFilePath) ? "." + Path.DirectorySeparatorChar : locFilePath;
            string baseFull = Path.GetFullPath(basePath);
            char last = basePath[basePath.Length - 1];
            bool isFolder = last == Path.DirectorySeparatorChar || last == Path.AltDirectorySeparatorChar;
            // Keeps the trailing separator when the configured folder had one, so a sibling folder
            // such as "/d/localx/" cannot pass as inside "/d/local".
            if(isFolder && baseFull[baseFull.Length - 1] != Path.DirectorySeparatorChar)
            {
                baseFull += Path.DirectorySeparatorChar;
            }
            string fullPath = Path.GetFullPath(path);
            // The path must be longer than the folder, so the folder itself never passes. With
            // folder "/d/local/", code "en" gives "/d/local/en.json" and passes. Code "../x"
            // resolves to "/d/x.json", fails, and GetJsonPathName throws.
            return fullPath.Length > baseFull.Length && fullPath.StartsWith(baseFull, System.StringComparison.Ordinal);
        }
    }
}
