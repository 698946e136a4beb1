/*
 * Internal enum with three values: None, Exist and New, numbered zero to two.
 */
namespace MamClient2.UploadPart
{
    internal enum AddResult
    {
        None = 0,
        Exist = 1,
        New = 2,
    }
}
