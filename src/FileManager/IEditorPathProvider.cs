/*
 * Resolves the path of the editor executable from a given registry key.
 */
using EditionConstantsCS;

namespace CamtasiaRecorder.FileManager
{
    public interface IEditorPathProvider
    {
        string EditorExePath(IRegistryKey registryKey);
    }
}
