// Small working replacement of the Easy Save 2 library: its namespace ES2Types, which the game's files import and use nothing from.
namespace ES2Types
{
    static class ES2Type
    {
    }
}
