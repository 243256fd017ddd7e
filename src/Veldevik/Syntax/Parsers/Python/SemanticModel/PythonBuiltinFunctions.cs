/*
 * Builds the set of Python built-in function signatures as method symbols, all attached to the one
 * containing symbol the caller passes in. The single static method creates a new list on every
 * call and appends one PythonMethodSymbol per signature. Each symbol gets a name, the containing
 * symbol, a return type, parameter names, parameter types, an integer and a false flag. A name
 * that accepts several argument types is entered once per type combination, so one name can occur
 * many times in the result. Nullable analysis is off for the file, which lets the no-argument
 * entries pass null for both parameter lists without compiler warnings.
 */
#nullable disable

using System.Collections.Generic;

namespace Veldevik.Syntax.Parsers.Python.SemanticModel;

/// <summary>
/// Contains definitions for Python builtin functions.
/// </summary>
public static class PythonBuiltinFunctions
{
    /// <summary>
    /// Constructs new <see cref="IList{IPythonSymbol}"/> with
    /// Python built-in functions using specified containing symbol.
    /// </summary>
    public static IList<IPythonSymbol> CreateBuiltinFunctions(IPythonSymbol containingSymbol)
    {
        // A fresh List is made on each call, so a caller that adds or removes entries changes only
        // its own copy and not the result of any other call. Entries keep the order in which they
        // are appended below.
        var methods = new List<IPythonSymbol>();

        // First of two abs entries. In both, the return type equals the parameter type: float in
        // gives float out here, and int in gives int out in the next entry.
        methods.Add(
            new PythonMethodSymbol(
                "abs",
                containingSymbol,
                PythonPrimitiveTypeSymbol.FloatType,
                ["x"],
                [PythonPrimitiveTypeSymbol.FloatType],
                -1,
                false));

        // Same name and parameter name as the entry above; only the parameter and return types
        // differ, so the two entries are told apart by type alone.
        methods.Add(
            new PythonMethodSymbol(
                "abs",
                containingSymbol,
                PythonPrimitiveTypeSymbol.IntType,
                ["x"],
                [PythonPrimitiveTypeSymbol.IntType],
                -1,
                false));

        // all is entered three times, for list, dict and tuple. No IterableType variant is added
        // for all, unlike list, tuple or enumerate further down.
        methods.Add(
            new PythonMethodSymbol(
                "all",
                containingSymbol,
                PythonPrimitiveTypeSymbol.BoolType,
                ["iterable"],
                [PythonObjectTypeSymbol.ListType],
                -1,
                false));

        // Dict variant of all; same single parameter name and bool return as the list entry.
        methods.Add(
            new PythonMethodSymbol(
                "all",
                containingSymbol,
                PythonPrimitiveTypeSymbol.BoolType,
                ["iterable"],
                [PythonObjectTypeSymbol.DictType],
                -1,
                false));

        // Tuple variant completes the three container kinds accepted by all.
        methods.Add(
            new PythonMethodSymbol(
                "all",
                containingSymbol,
                PythonPrimitiveTypeSymbol.BoolType,
                ["iterable"],
                [PythonObjectTypeSymbol.TupleType],
                -1,
                false));

        // any mirrors all exactly: the same three container types in the same order, each
        // returning bool.
        methods.Add(
            new PythonMethodSymbol(
                "any",
                containingSymbol,
                PythonPrimitiveTypeSymbol.BoolType,
                ["iterable"],
                [PythonObjectTypeSymbol.ListType],
                -1,
                false));

        // Dict variant of any, matching the dict entry for all.
        methods.Add(
            new PythonMethodSymbol(
                "any",
                containingSymbol,
                PythonPrimitiveTypeSymbol.BoolType,
                ["iterable"],
                [PythonObjectTypeSymbol.DictType],
                -1,
                false));

        // Tuple variant of any, matching the tuple entry for all.
        methods.Add(
            new PythonMethodSymbol(
                "any",
                containingSymbol,
                PythonPrimitiveTypeSymbol.BoolType,
                ["iterable"],
                [PythonObjectTypeSymbol.TupleType],
                -1,
                false));

        // ascii is typed as object in and object out, so it places no type constraint on either
        // side.
        methods.Add(
            new PythonMethodSymbol(
                "ascii",
                containingSymbol,
                PythonObjectTypeSymbol.ObjectType,
                ["object"],
                [PythonObjectTypeSymbol.ObjectType],
                -1,
                false));

        methods.Add(
            new PythonMethodSymbol(
                "bin",
                containingSymbol,
                PythonPrimitiveTypeSymbol.IntType,
                ["x"],
                [PythonPrimitiveTypeSymbol.IntType],
                -1,
                false));

        // bytearray has two entries that differ only in the first parameter's type, int here and
        // string in the next. The encoding and error parameters keep the same types in both.
        methods.Add(
            new PythonMethodSymbol(
                "bytearray",
                containingSymbol,
                PythonObjectTypeSymbol.ListType,
                new[] { "x", "encoding", "error" },
                new IPythonTypeSymbol[]
                {
                    PythonPrimitiveTypeSymbol.IntType,
                    PythonPrimitiveTypeSymbol.StringType,
                    PythonObjectTypeSymbol.ObjectType,
                },
                -1,
                false));

        // String-first variant of bytearray; the name list and the other two types are the same as
        // in the int-first entry.
        methods.Add(
            new PythonMethodSymbol(
                "bytearray",
                containingSymbol,
                PythonObjectTypeSymbol.ListType,
                new[] { "x", "encoding", "error" },
                new IPythonTypeSymbol[]
                {
                    PythonPrimitiveTypeSymbol.StringType,
                    PythonPrimitiveTypeSymbol.StringType,
                    PythonObjectTypeSymbol.ObjectType,
                },
                -1,
                false));

        // bytes repeats the two bytearray signatures, int first and then string first, with a
        // different return symbol.
        methods.Add(
            new PythonMethodSymbol(
                "bytes",
                containingSymbol,
                PythonObjectTypeSymbol.RangeType,
                new[] { "x", "encoding", "error" },
                new IPythonTypeSymbol[]
                {
                    PythonPrimitiveTypeSymbol.IntType,
                    PythonPrimitiveTypeSymbol.StringType,
                    PythonObjectTypeSymbol.ObjectType,
                },
                -1,
                false));

        // String-first variant of bytes, paired with the int-first entry above.
        methods.Add(
            new PythonMethodSymbol(
                "bytes",
                containingSymbol,
                PythonObjectTypeSymbol.RangeType,
                new[] { "x", "encoding", "error" },
                new IPythonTypeSymbol[]
                {
                    PythonPrimitiveTypeSymbol.StringType,
                    PythonPrimitiveTypeSymbol.StringType,
                    PythonObjectTypeSymbol.ObjectType,
                },
                -1,
                false));

        // callable takes any object and yields bool, so every argument type fits its one
        // parameter.
        methods.Add(
            new PythonMethodSymbol(
                "callable",
                containingSymbol,
                PythonPrimitiveTypeSymbol.BoolType,
                ["x"],
                [PythonObjectTypeSymbol.ObjectType],
                -1,
                false));

        // chr maps int to string; the ord entry further down has the reverse shape, string to int.
        methods.Add(
            new PythonMethodSymbol(
                "chr",
                containingSymbol,
                PythonPrimitiveTypeSymbol.StringType,
                ["x"],
                [PythonPrimitiveTypeSymbol.IntType],
                -1,
                false));

        // compile passes 3 rather than -1 for the integer. Across the list that integer is -1 on
        // most entries and 0, 1, 2 or 3 on the rest. Whenever it isn't -1, it is smaller than the
        // entry's parameter-name count: here it is 3 against six names.
        methods.Add(
            new PythonMethodSymbol(
                "compile",
                containingSymbol,
                PythonObjectTypeSymbol.ObjectType,
                new[] { "source", "filename", "mode", "flag", "dont_inherit", "optimize" },
                new IPythonTypeSymbol[]
                {
                    PythonObjectTypeSymbol.ObjectType,
                    PythonPrimitiveTypeSymbol.StringType,
                    PythonObjectTypeSymbol.ObjectType,
                    PythonPrimitiveTypeSymbol.IntType,
                    PythonPrimitiveTypeSymbol.BoolType,
                    PythonPrimitiveTypeSymbol.IntType,
                },
                3,
                false));

        // Second compile entry; it differs from the first only in typing source as string instead
        // of object. The six names and the integer 3 are unchanged.
        methods.Add(
            new PythonMethodSymbol(
                "compile",
                containingSymbol,
                PythonObjectTypeSymbol.ObjectType,
                new[] { "source", "filename", "mode", "flag", "dont_inherit", "optimize" },
                new IPythonTypeSymbol[]
                {
                    PythonPrimitiveTypeSymbol.StringType,
                    PythonPrimitiveTypeSymbol.StringType,
                    PythonObjectTypeSymbol.ObjectType,
                    PythonPrimitiveTypeSymbol.IntType,
                    PythonPrimitiveTypeSymbol.BoolType,
                    PythonPrimitiveTypeSymbol.IntType,
                },
                3,
                false));

        // complex has a single signature with two int parameters; no float-typed variant is added.
        methods.Add(
            new PythonMethodSymbol(
                "complex",
                containingSymbol,
                PythonPrimitiveTypeSymbol.FloatType,
                ["real", "imaginary"],
                [PythonPrimitiveTypeSymbol.IntType, PythonPrimitiveTypeSymbol.IntType],
                -1,
                false));

        // delattr has the same parameter names and types as hasattr below. Only the return type
        // differs, void here and bool there.
        methods.Add(
            new PythonMethodSymbol(
                "delattr",
                containingSymbol,
                PythonPrimitiveTypeSymbol.VoidType,
                ["object", "attribute"],
                [PythonObjectTypeSymbol.ObjectType, PythonPrimitiveTypeSymbol.StringType],
                -1,
                false));

        // dict has one entry, whose single parameter is typed with the set symbol.
        methods.Add(
            new PythonMethodSymbol(
                "dict",
                containingSymbol,
                PythonObjectTypeSymbol.DictType,
                ["arguments"],
                [PythonObjectTypeSymbol.SetType],
                -1,
                false));

        // dir accepts any object and returns the list symbol.
        methods.Add(
            new PythonMethodSymbol(
                "dir",
                containingSymbol,
                PythonObjectTypeSymbol.ListType,
                ["object"],
                [PythonObjectTypeSymbol.ObjectType],
                -1,
                false));

        // divmod is entered for float pairs here and for int pairs next. Both variants return the
        // tuple symbol; no mixed int/float pair is added.
        methods.Add(
            new PythonMethodSymbol(
                "divmod",
                containingSymbol,
                PythonObjectTypeSymbol.TupleType,
                ["divident", "divisor"],
                [PythonPrimitiveTypeSymbol.FloatType, PythonPrimitiveTypeSymbol.FloatType],
                -1,
                false));

        // Int-pair variant of divmod; parameter names are kept exactly as in the float entry.
        methods.Add(
            new PythonMethodSymbol(
                "divmod",
                containingSymbol,
                PythonObjectTypeSymbol.TupleType,
                ["divident", "divisor"],
                [PythonPrimitiveTypeSymbol.IntType, PythonPrimitiveTypeSymbol.IntType],
                -1,
                false));

        // enumerate pairs an iterable with an int start. It uses -1, unlike the other entries in
        // the list that have a second, defaultable-looking parameter and carry a count.
        methods.Add(
            new PythonMethodSymbol(
                "enumerate",
                containingSymbol,
                PythonObjectTypeSymbol.TupleType,
                ["iterable", "start"],
                [PythonObjectTypeSymbol.IterableType, PythonPrimitiveTypeSymbol.IntType],
                -1,
                false));

        // eval carries 1 with three parameter names. This entry mixes a collection expression for
        // the names with an explicit IPythonTypeSymbol array for the types; both forms build the
        // same kind of argument.
        methods.Add(
            new PythonMethodSymbol(
                "eval",
                containingSymbol,
                PythonPrimitiveTypeSymbol.VoidType,
                ["expression", "globals", "locals"],
                new IPythonTypeSymbol[]
                {
                    PythonPrimitiveTypeSymbol.StringType,
                    PythonObjectTypeSymbol.DictType,
                    PythonObjectTypeSymbol.DictType,
                },
                1,
                false));

        // exec is entered twice with the integer 1. This first variant types the source parameter
        // as object.
        methods.Add(
            new PythonMethodSymbol(
                "exec",
                containingSymbol,
                PythonPrimitiveTypeSymbol.VoidType,
                ["object", "globals", "locals"],
                [
                    PythonObjectTypeSymbol.ObjectType,
                    PythonObjectTypeSymbol.DictType,
                    PythonObjectTypeSymbol.DictType,
                ],
                1,
                false));

        // String-source variant of exec; globals and locals stay dict-typed in both entries.
        methods.Add(
            new PythonMethodSymbol(
                "exec",
                containingSymbol,
                PythonPrimitiveTypeSymbol.VoidType,
                ["object", "globals", "locals"],
                [
                    PythonPrimitiveTypeSymbol.StringType,
                    PythonObjectTypeSymbol.DictType,
                    PythonObjectTypeSymbol.DictType,
                ],
                1,
                false));

        // filter takes a function and an iterable, in that order, with -1.
        methods.Add(
            new PythonMethodSymbol(
                "filter",
                containingSymbol,
                PythonObjectTypeSymbol.TupleType,
                ["function", "iterable"],
                [PythonObjectTypeSymbol.FunctionType, PythonObjectTypeSymbol.IterableType],
                -1,
                false));

        // format has only one entry, whose value parameter is float-typed; an int or string value
        // has no matching entry of its own.
        methods.Add(
            new PythonMethodSymbol(
                "format",
                containingSymbol,
                PythonPrimitiveTypeSymbol.StringType,
                ["value", "format"],
                [PythonPrimitiveTypeSymbol.FloatType, PythonPrimitiveTypeSymbol.StringType],
                -1,
                false));

        // frozenset takes a single iterable parameter.
        methods.Add(
            new PythonMethodSymbol(
                "frozenset",
                containingSymbol,
                PythonObjectTypeSymbol.SetType,
                ["iterable"],
                [PythonObjectTypeSymbol.IterableType],
                -1,
                false));

        // getattr carries 2 against three names, so its count is again below the name count.
        methods.Add(
            new PythonMethodSymbol(
                "getattr",
                containingSymbol,
                PythonObjectTypeSymbol.ObjectType,
                ["object", "attribute", "default"],
                new IPythonTypeSymbol[]
                {
                    PythonObjectTypeSymbol.ObjectType,
                    PythonPrimitiveTypeSymbol.StringType,
                    PythonObjectTypeSymbol.ObjectType,
                },
                2,
                false));

        // First of the entries that pass null for both the parameter names and the parameter
        // types. Every such entry in this list also uses -1 for the integer.
        methods.Add(
            new PythonMethodSymbol(
                "globals",
                containingSymbol,
                PythonObjectTypeSymbol.DictType,
                null /*no arguments*/,
                null,
                -1,
                false));

        // hasattr shares its names and types with delattr; only the return type differs.
        methods.Add(
            new PythonMethodSymbol(
                "hasattr",
                containingSymbol,
                PythonPrimitiveTypeSymbol.BoolType,
                ["object", "attribute"],
                [PythonObjectTypeSymbol.ObjectType, PythonPrimitiveTypeSymbol.StringType],
                -1,
                false));

        // hash takes any object and returns int.
        methods.Add(
            new PythonMethodSymbol(
                "hash",
                containingSymbol,
                PythonPrimitiveTypeSymbol.IntType,
                ["object"],
                [PythonObjectTypeSymbol.ObjectType],
                -1,
                false));

        // help is entered four times, each with the integer 0 and a single parameter named object.
        // The entries differ only in that parameter's type: object, string, dict, then list.
        methods.Add(
            new PythonMethodSymbol(
                "help",
                containingSymbol,
                PythonPrimitiveTypeSymbol.VoidType,
                ["object"],
                [PythonObjectTypeSymbol.ObjectType],
                0,
                false));

        // String-typed variant of help.
        methods.Add(
            new PythonMethodSymbol(
                "help",
                containingSymbol,
                PythonPrimitiveTypeSymbol.VoidType,
                ["object"],
                [PythonPrimitiveTypeSymbol.StringType],
                0,
                false));

        // Dict-typed variant of help.
        methods.Add(
            new PythonMethodSymbol(
                "help",
                containingSymbol,
                PythonPrimitiveTypeSymbol.VoidType,
                ["object"],
                [PythonObjectTypeSymbol.DictType],
                0,
                false));

        // List-typed variant of help, the last of its four entries.
        methods.Add(
            new PythonMethodSymbol(
                "help",
                containingSymbol,
                PythonPrimitiveTypeSymbol.VoidType,
                ["object"],
                [PythonObjectTypeSymbol.ListType],
                0,
                false));

        // hex is entered for float and for int input; both entries return the same symbol.
        methods.Add(
            new PythonMethodSymbol(
                "hex",
                containingSymbol,
                PythonPrimitiveTypeSymbol.IntType,
                ["x"],
                [PythonPrimitiveTypeSymbol.FloatType],
                -1,
                false));

        // Int variant of hex, adjacent to the float one.
        methods.Add(
            new PythonMethodSymbol(
                "hex",
                containingSymbol,
                PythonPrimitiveTypeSymbol.IntType,
                ["x"],
                [PythonPrimitiveTypeSymbol.IntType],
                -1,
                false));

        // id takes any object and returns int, the same shape as hash.
        methods.Add(
            new PythonMethodSymbol(
                "id",
                containingSymbol,
                PythonPrimitiveTypeSymbol.IntType,
                ["object"],
                [PythonObjectTypeSymbol.ObjectType],
                -1,
                false));

        methods.Add(
            new PythonMethodSymbol(
                "input",
                containingSymbol,
                PythonPrimitiveTypeSymbol.VoidType,
                ["prompt"],
                [PythonPrimitiveTypeSymbol.StringType],
                -1,
                false));

        // issubclass has two entries that differ only in the second parameter, tuple here and
        // object next.
        methods.Add(
            new PythonMethodSymbol(
                "issubclass",
                containingSymbol,
                PythonPrimitiveTypeSymbol.BoolType,
                ["object", "subclass"],
                [PythonObjectTypeSymbol.ObjectType, PythonObjectTypeSymbol.TupleType],
                -1,
                false));

        // Object-typed second parameter for issubclass. Because the object symbol is also used for
        // catch-all parameters elsewhere, this entry is the broader of the two.
        methods.Add(
            new PythonMethodSymbol(
                "issubclass",
                containingSymbol,
                PythonPrimitiveTypeSymbol.BoolType,
                ["object", "subclass"],
                [PythonObjectTypeSymbol.ObjectType, PythonObjectTypeSymbol.ObjectType],
                -1,
                false));

        // iter carries 1 against two names, object and sentinel, both object-typed.
        methods.Add(
            new PythonMethodSymbol(
                "iter",
                containingSymbol,
                PythonObjectTypeSymbol.TupleType,
                ["object", "sentinel"],
                [
                    PythonObjectTypeSymbol.ObjectType,
                    PythonObjectTypeSymbol.ObjectType,
                ],
                1,
                false));

        // Second no-argument entry, written with a line comment instead of an inline block
        // comment. It takes the same null, null, -1 form as globals.
        methods.Add(
            new PythonMethodSymbol(
                "locals",
                containingSymbol,
                PythonObjectTypeSymbol.DictType,
                null, // no arguments
                null,
                -1,
                false));

        // map has two fixed parameters, function and iterables, the second typed as list.
        methods.Add(
            new PythonMethodSymbol(
                "map",
                containingSymbol,
                PythonPrimitiveTypeSymbol.VoidType,
                ["function", "iterables"],
                [PythonObjectTypeSymbol.ObjectType, PythonObjectTypeSymbol.ListType],
                -1,
                false));

        // max and min have the same single-iterable shape and an object return, with one entry
        // each.
        methods.Add(
            new PythonMethodSymbol(
                "max",
                containingSymbol,
                PythonObjectTypeSymbol.ObjectType,
                ["iterable"],
                [PythonObjectTypeSymbol.IterableType],
                -1,
                false));

        // memoryview is typed as object in and object out.
        methods.Add(
            new PythonMethodSymbol(
                "memoryview",
                containingSymbol,
                PythonObjectTypeSymbol.ObjectType,
                ["obj"],
                [PythonObjectTypeSymbol.ObjectType],
                -1,
                false));

        // min repeats the max signature exactly apart from the name.
        methods.Add(
            new PythonMethodSymbol(
                "min",
                containingSymbol,
                PythonObjectTypeSymbol.ObjectType,
                ["iterable"],
                [PythonObjectTypeSymbol.IterableType],
                -1,
                false));

        // next carries 1 against its two names, iterable and default.
        methods.Add(
            new PythonMethodSymbol(
                "next",
                containingSymbol,
                PythonObjectTypeSymbol.ObjectType,
                ["iterable", "default"],
                [
                    PythonObjectTypeSymbol.IterableType,
                    PythonObjectTypeSymbol.ObjectType,
                ],
                1,
                false));

        // Third no-argument entry, in the same null, null, -1 form as globals and locals.
        methods.Add(
            new PythonMethodSymbol(
                "object",
                containingSymbol,
                PythonObjectTypeSymbol.ObjectType,
                null /*no arguments*/,
                null,
                -1,
                false));

        // oct takes an int and returns string; it has no float variant, unlike hex.
        methods.Add(
            new PythonMethodSymbol(
                "oct",
                containingSymbol,
                PythonPrimitiveTypeSymbol.StringType,
                ["x"],
                [PythonPrimitiveTypeSymbol.IntType],
                -1,
                false));

        // ord is the reverse of chr: string in, int out.
        methods.Add(
            new PythonMethodSymbol(
                "ord",
                containingSymbol,
                PythonPrimitiveTypeSymbol.IntType,
                ["character"],
                [PythonPrimitiveTypeSymbol.StringType],
                -1,
                false));

        // pow has three int parameters and the integer 2. The return type is float even though
        // every parameter is int.
        methods.Add(
            new PythonMethodSymbol(
                "pow",
                containingSymbol,
                PythonPrimitiveTypeSymbol.FloatType,
                ["x", "y", "z"],
                [
                    PythonPrimitiveTypeSymbol.IntType,
                    PythonPrimitiveTypeSymbol.IntType,
                    PythonPrimitiveTypeSymbol.IntType,
                ],
                2,
                false));

        // property carries 0 with four names; the first three are function-typed and doc is
        // string-typed.
        methods.Add(
            new PythonMethodSymbol(
                "property",
                containingSymbol,
                PythonObjectTypeSymbol.ObjectType,
                ["fget", "fset", "fdel", "doc"],
                [
                    PythonObjectTypeSymbol.FunctionType,
                    PythonObjectTypeSymbol.FunctionType,
                    PythonObjectTypeSymbol.FunctionType,
                    PythonPrimitiveTypeSymbol.StringType,
                ],
                0,
                false));

        // repr takes any object and returns string.
        methods.Add(
            new PythonMethodSymbol(
                "repr",
                containingSymbol,
                PythonPrimitiveTypeSymbol.StringType,
                ["obj"],
                [PythonObjectTypeSymbol.ObjectType],
                -1,
                false));

        // reversed takes a list and returns the list symbol, with only this one entry.
        methods.Add(
            new PythonMethodSymbol(
                "reversed",
                containingSymbol,
                PythonObjectTypeSymbol.ListType,
                ["sequence"],
                [PythonObjectTypeSymbol.ListType],
                -1,
                false));

        // round pairs a float number with int digits and carries 1 against two names.
        methods.Add(
            new PythonMethodSymbol(
                "round",
                containingSymbol,
                PythonPrimitiveTypeSymbol.FloatType,
                ["number", "digits"],
                [PythonPrimitiveTypeSymbol.FloatType, PythonPrimitiveTypeSymbol.IntType],
                1,
                false));

        // set takes an iterable, but it returns the object symbol rather than the set symbol that
        // frozenset returns.
        methods.Add(
            new PythonMethodSymbol(
                "set",
                containingSymbol,
                PythonObjectTypeSymbol.ObjectType,
                ["iterable"],
                [PythonObjectTypeSymbol.IterableType],
                -1,
                false));

        // setattr has three parameters: object, string attribute and object value. It uses -1.
        methods.Add(
            new PythonMethodSymbol(
                "setattr",
                containingSymbol,
                PythonPrimitiveTypeSymbol.VoidType,
                ["object", "attribute", "value"],
                new IPythonTypeSymbol[]
                {
                    PythonObjectTypeSymbol.ObjectType,
                    PythonPrimitiveTypeSymbol.StringType,
                    PythonObjectTypeSymbol.ObjectType,
                },
                -1,
                false));

        // slice has three int parameters named start, end and step, with the integer 2.
        methods.Add(
            new PythonMethodSymbol(
                "slice",
                containingSymbol,
                PythonObjectTypeSymbol.RangeType,
                ["start", "end", "step"],
                [
                    PythonPrimitiveTypeSymbol.IntType,
                    PythonPrimitiveTypeSymbol.IntType,
                    PythonPrimitiveTypeSymbol.IntType,
                ],
                2,
                false));

        // sorted carries 1 against three names. The key is function-typed and reverse is
        // bool-typed.
        methods.Add(
            new PythonMethodSymbol(
                "sorted",
                containingSymbol,
                PythonObjectTypeSymbol.ListType,
                ["iterable", "key", "reverse"],
                new IPythonTypeSymbol[]
                {
                    PythonObjectTypeSymbol.IterableType,
                    PythonObjectTypeSymbol.FunctionType,
                    PythonPrimitiveTypeSymbol.BoolType,
                },
                1,
                false));

        methods.Add(
            new PythonMethodSymbol(
                "staticmethod",
                containingSymbol,
                PythonObjectTypeSymbol.FunctionType,
                ["function"],
                [PythonObjectTypeSymbol.ListType, PythonObjectTypeSymbol.FunctionType],
                -1,
                false));

        // sum takes a list and an int start, with 1 against two names.
        methods.Add(
            new PythonMethodSymbol(
                "sum",
                containingSymbol,
                PythonPrimitiveTypeSymbol.IntType,
                ["iterable", "start"],
                [PythonObjectTypeSymbol.ListType, PythonPrimitiveTypeSymbol.IntType],
                1,
                false));

        // Last no-argument entry, again with null, null and -1.
        methods.Add(
            new PythonMethodSymbol(
                "super",
                containingSymbol,
                PythonObjectTypeSymbol.ObjectType,
                null /*no arguments*/,
                null,
                -1,
                false));

        // First of three type entries, and the only one carrying a count (1). The other two sit
        // near the end of the list, so the entries for one name aren't always adjacent.
        methods.Add(
            new PythonMethodSymbol(
                "type",
                containingSymbol,
                PythonObjectTypeSymbol.ObjectType,
                ["object", "bases", "dict"],
                [
                    PythonObjectTypeSymbol.ObjectType,
                    PythonObjectTypeSymbol.ListType,
                    PythonObjectTypeSymbol.ObjectType,
                ],
                1,
                false));

        // vars takes any object and returns the object symbol.
        methods.Add(
            new PythonMethodSymbol(
                "vars",
                containingSymbol,
                PythonObjectTypeSymbol.ObjectType,
                ["object"],
                [PythonObjectTypeSymbol.ObjectType],
                -1,
                false));

        // zip has exactly two list-typed parameters; calls with a different number of arguments
        // have no entry of their own.
        methods.Add(
            new PythonMethodSymbol(
                "zip",
                containingSymbol,
                PythonObjectTypeSymbol.ListType,
                ["iterator1", "iterator2"],
                [PythonObjectTypeSymbol.ListType, PythonObjectTypeSymbol.ListType],
                -1,
                false));

        // int is entered for int and string input. Both entries return int and share the parameter
        // name x.
        methods.Add(
            new PythonMethodSymbol(
                "int",
                containingSymbol,
                PythonPrimitiveTypeSymbol.IntType,
                ["x"],
                [PythonPrimitiveTypeSymbol.IntType],
                -1,
                false));

        // String variant of int.
        methods.Add(
            new PythonMethodSymbol(
                "int",
                containingSymbol,
                PythonPrimitiveTypeSymbol.IntType,
                ["x"],
                [PythonPrimitiveTypeSymbol.StringType],
                -1,
                false));

        // float follows the same pattern as int, with int and string input, each returning float.
        methods.Add(
            new PythonMethodSymbol(
                "float",
                containingSymbol,
                PythonPrimitiveTypeSymbol.FloatType,
                ["x"],
                [PythonPrimitiveTypeSymbol.IntType],
                -1,
                false));

        // String variant of float.
        methods.Add(
            new PythonMethodSymbol(
                "float",
                containingSymbol,
                PythonPrimitiveTypeSymbol.FloatType,
                ["x"],
                [PythonPrimitiveTypeSymbol.StringType],
                -1,
                false));

        // str has a one-parameter int entry and the three-parameter entry that follows. They
        // differ in parameter count as well as in type.
        methods.Add(
            new PythonMethodSymbol(
                "str",
                containingSymbol,
                PythonPrimitiveTypeSymbol.StringType,
                ["x"],
                [PythonPrimitiveTypeSymbol.IntType],
                -1,
                false));

        // Three-parameter str, with object x plus two string-typed parameters, encoding and
        // strict. It uses -1.
        methods.Add(
            new PythonMethodSymbol(
                "str",
                containingSymbol,
                PythonPrimitiveTypeSymbol.StringType,
                new[] { "x", "encoding", "strict" },
                new IPythonTypeSymbol[]
                {
                    PythonObjectTypeSymbol.ObjectType,
                    PythonPrimitiveTypeSymbol.StringType,
                    PythonPrimitiveTypeSymbol.StringType,
                },
                -1,
                false));

        // bool is entered three times, for int, string and object; each returns bool.
        methods.Add(
            new PythonMethodSymbol(
                "bool",
                containingSymbol,
                PythonPrimitiveTypeSymbol.BoolType,
                ["x"],
                [PythonPrimitiveTypeSymbol.IntType],
                -1,
                false));

        // String variant of bool.
        methods.Add(
            new PythonMethodSymbol(
                "bool",
                containingSymbol,
                PythonPrimitiveTypeSymbol.BoolType,
                ["x"],
                [PythonPrimitiveTypeSymbol.StringType],
                -1,
                false));

        // Object variant of bool, the broadest of its three entries.
        methods.Add(
            new PythonMethodSymbol(
                "bool",
                containingSymbol,
                PythonPrimitiveTypeSymbol.BoolType,
                ["x"],
                [PythonObjectTypeSymbol.ObjectType],
                -1,
                false));

        // One-argument type entry, object to object, with -1.
        methods.Add(
            new PythonMethodSymbol(
                "type",
                containingSymbol,
                PythonObjectTypeSymbol.ObjectType,
                ["object"],
                [PythonObjectTypeSymbol.ObjectType],
                -1,
                false));

        // Three-argument type entry. Its names are the same as in the earlier type entry, but it
        // types bases as tuple and dict as dict and uses -1 instead of 1.
        methods.Add(
            new PythonMethodSymbol(
                "type",
                containingSymbol,
                PythonObjectTypeSymbol.ObjectType,
                new[] { "object", "bases", "dict" },
                new IPythonTypeSymbol[]
                {
                    PythonObjectTypeSymbol.ObjectType,
                    PythonObjectTypeSymbol.TupleType,
                    PythonObjectTypeSymbol.DictType,
                },
                -1,
                false));

        // isinstance has two entries whose second parameter is object or tuple, the same split as
        // issubclass.
        methods.Add(
            new PythonMethodSymbol(
                "isinstance",
                containingSymbol,
                PythonPrimitiveTypeSymbol.BoolType,
                ["object", "classinfo"],
                [PythonObjectTypeSymbol.ObjectType, PythonObjectTypeSymbol.ObjectType],
                -1,
                false));

        // Tuple variant of isinstance.
        methods.Add(
            new PythonMethodSymbol(
                "isinstance",
                containingSymbol,
                PythonPrimitiveTypeSymbol.BoolType,
                ["object", "classinfo"],
                [PythonObjectTypeSymbol.ObjectType, PythonObjectTypeSymbol.TupleType],
                -1,
                false));

        // print has a one-parameter entry and a three-parameter entry. Both type objects as list.
        methods.Add(
            new PythonMethodSymbol(
                "print",
                containingSymbol,
                PythonPrimitiveTypeSymbol.VoidType,
                ["objects"],
                [PythonObjectTypeSymbol.ListType],
                -1,
                false));

        // Three-parameter print adds a string sep and a file-typed file, and uses -1.
        methods.Add(
            new PythonMethodSymbol(
                "print",
                containingSymbol,
                PythonPrimitiveTypeSymbol.VoidType,
                ["objects", "sep", "file"],
                [
                    PythonObjectTypeSymbol.ListType,
                    PythonPrimitiveTypeSymbol.StringType,
                    PythonObjectTypeSymbol.FileType,
                ],
                -1,
                false));

        // len has an object entry and a string entry, both returning int.
        methods.Add(
            new PythonMethodSymbol(
                "len",
                containingSymbol,
                PythonPrimitiveTypeSymbol.IntType,
                ["s"],
                [PythonObjectTypeSymbol.ObjectType],
                -1,
                false));

        // String variant of len.
        methods.Add(
            new PythonMethodSymbol(
                "len",
                containingSymbol,
                PythonPrimitiveTypeSymbol.IntType,
                ["s"],
                [PythonPrimitiveTypeSymbol.StringType],
                -1,
                false));

        // list takes a single iterable parameter and returns the list symbol.
        methods.Add(
            new PythonMethodSymbol(
                "list",
                containingSymbol,
                PythonObjectTypeSymbol.ListType,
                ["iterable"],
                [PythonObjectTypeSymbol.IterableType],
                -1,
                false));

        // tuple has the same shape as list but returns the tuple symbol.
        methods.Add(
            new PythonMethodSymbol(
                "tuple",
                containingSymbol,
                PythonObjectTypeSymbol.TupleType,
                ["iterable"],
                [PythonObjectTypeSymbol.IterableType],
                -1,
                false));

        // open takes a string file and a string mode and returns the file symbol, the same symbol
        // that print's file parameter uses.
        methods.Add(
            new PythonMethodSymbol(
                "open",
                containingSymbol,
                PythonObjectTypeSymbol.FileType,
                ["file", "mode"],
                [PythonPrimitiveTypeSymbol.StringType, PythonPrimitiveTypeSymbol.StringType],
                -1,
                false));

        // range has three int parameters and carries 2, the last entry before the list is
        // returned.
        methods.Add(
            new PythonMethodSymbol(
                "range",
                containingSymbol,
                PythonObjectTypeSymbol.RangeType,
                new[] { "start", "stop", "step" },
                [
                    PythonPrimitiveTypeSymbol.IntType,
                    PythonPrimitiveTypeSymbol.IntType,
                    PythonPrimitiveTypeSymbol.IntType,
                ],
                2,
                false));

        // The concrete List is handed back through the IList interface, so callers may add or
        // remove entries on their own fresh copy.
        return methods;
    }
}
