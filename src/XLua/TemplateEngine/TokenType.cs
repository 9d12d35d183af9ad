/*
 * Three token kinds with implicit numbering from zero: Code 0, Eval 1 and Text 2.
 */
using System.Reflection.Emit;
using XLua.LuaDLL;

namespace XLua.TemplateEngine
{
    public enum TokenType
    {
         Code = 0, Eval, Text
    }
}
