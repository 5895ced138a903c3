/*
 * Names five request kinds plus a separate Invalid value.
 */
namespace Generator
{
    internal enum ExecutionRequest
    {
        Start,
        Stop,
        Configure,
        Status,
        Quit,
        Invalid
    }
}
