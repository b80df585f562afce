/*
 * Declares internal enums for an Xcode project file: a file's build role and the formats a
 * property value can take.
 */
namespace UnityEditor.iOS.Xcode
{
    internal enum PBXFileType
    {
        NotBuildable,
        Framework,
        Source,
        Resource,
        CopyFile,
    };

    internal enum PropertyType
    {
        Regular,
        RegularList,
        CommentedGuid,
        CommentedGuidList,
        BuildPropertiesList,
        ProjectAttributeList,
        ProjectReferenceList,
        None,
    };
}
