namespace Veldevik.Syntax.Parsers.Python
{
    /// <summary>
    /// Describes lexer file tokens.
    /// </summary>
    public enum PythonLexerToken
    {
        /// <summary>
        /// "and".
        /// </summary>
        And,

        /// <summary>
        /// "as".
        /// </summary>
        As,

        /// <summary>
        /// "assert".
        /// </summary>
        Assert,

        /// <summary>
        /// "async".
        /// </summary>
        Async,

        /// <summary>
        /// "await".
        /// </summary>
        Await,

        /// <summary>
        /// "break".
        /// </summary>
        Break,

        /// <summary>
        /// "class".
        /// </summary>
        Class,

        /// <summary>
        /// "continue".
        /// </summary>
        Continue,

        /// <summary>
        /// "def".
        /// </summary>
        Def,

        /// <summary>
        /// "del".
        /// </summary>
        Del,

        /// <summary>
        /// "elif".
        /// </summary>
        Elif,

        /// <summary>
        /// "else".
        /// </summary>
        Else,

        /// <summary>
        /// "except".
        /// </summary>
        Except,

        /// <summary>
        /// "exec".
        /// </summary>
        Exec,

        /// <summary>
        /// "False".
        /// </summary>
        False,

        /// <summary>
        /// "finally".
        /// </summary>
        Finally,

        /// <summary>
        /// "for".
        /// </summary>
        For,

        /// <summary>
        /// "from".
        /// </summary>
        From,

        /// <summary>
        /// "global".
        /// </summary>
        Global,

        /// <summary>
        /// "if".
        /// </summary>
        If,

        /// <summary>
        /// "import".
        /// </summary>
        Import,

        /// <summary>
        /// "in".
        /// </summary>
        In,

        /// <summary>
        /// "is".
        /// </summary>
        Is,

        /// <summary>
        /// "lambda".
        /// </summary>
        Lambda,

        /// <summary>
        /// "None".
        /// </summary>
        None,

        /// <summary>
        /// "nonlocal".
        /// </summary>
        Nonlocal,

        /// <summary>
        /// "not".
        /// </summary>
        Not,

        /// <summary>
        /// "or".
        /// </summary>
        Or,

        /// <summary>
        /// "pass".
        /// </summary>
        Pass,

        /// <summary>
        /// "raise".
        /// </summary>
        Raise,

        /// <summary>
        /// "return".
        /// </summary>
        Return,

        /// <summary>
        /// "True".
        /// </summary>
        True,

        /// <summary>
        /// "try".
        /// </summary>
        Try,

        /// <summary>
        /// "while".
        /// </summary>
        While,

        /// <summary>
        /// "with".
        /// </summary>
        With,

        /// <summary>
        /// "yield".
        /// </summary>
        Yield,

        /// <summary>
        /// "{".
        /// </summary>
        Open_brace,

        /// <summary>
        /// "}".
        /// </summary>
        Close_brace,

        /// <summary>
        /// "[".
        /// </summary>
        Open_bracket,

        /// <summary>
        /// "]".
        /// </summary>
        Close_bracket,

        /// <summary>
        /// "(".
        /// </summary>
        Open_parens,

        /// <summary>
        /// ")".
        /// </summary>
        Close_parens,

        /// <summary>
        /// "...".
        /// </summary>
        Ellipsis,

        /// <summary>
        /// ".".
        /// </summary>
        Dot,

        /// <summary>
        /// ",".
        /// </summary>
        Comma,

        /// <summary>
        /// ":".
        /// </summary>
        Colon,

        /// <summary>
        /// ";".
        /// </summary>
        Semicolon,

        /// <summary>
        /// "~".
        /// </summary>
        Tilde,

        /// <summary>
        /// "^".
        /// </summary>
        Cav,

        /// <summary>
        /// "@".
        /// </summary>
        Decorator,

        /// <summary>
        /// "+".
        /// </summary>
        Plus,

        /// <summary>
        /// "-".
        /// </summary>
        Minus,

        /// <summary>
        /// "!".
        /// </summary>
        Bang,

        /// <summary>
        /// "=".
        /// </summary>
        Assign,

        /// <summary>
        /// "<".
        /// </summary>
        Op_lt,

        /// <summary>
        /// ">".
        /// </summary>
        Op_gt,

        /// <summary>
        /// "&".
        /// </summary>
        Bitwise_and,

        /// <summary>
        /// "|" .
        /// </summary>
        Bitwise_or,

        /// <summary>
        /// "*".
        /// </summary>
        Star,

        /// <summary>
        /// "**".
        /// </summary>
        DblStar,

        /// <summary>
        /// "%".
        /// </summary>
        Percent,

        /// <summary>
        /// "/".
        /// </summary>
        Div,

        /// <summary>
        /// "//".
        /// </summary>
        DblDiv,

        /// <summary>
        /// "^".
        /// </summary>
        Carret,

        /// <summary>
        /// "$".
        /// </summary>
        Dollar,

        /// <summary>
        /// "//".
        /// </summary>
        IntDiv,

        /// <summary>
        /// "?".
        /// </summary>
        Interr,

        /// <summary>
        /// "\".
        /// </summary>
        LineContinuation,

        /// <summary>
        /// "<<".
        /// </summary>
        Op_shift_left,

        /// <summary>
        /// ">>".
        /// </summary>
        Op_shift_right,

        /// <summary>
        /// "<=".
        /// </summary>
        Op_le,

        /// <summary>
        /// ">=" .
        /// </summary>
        Op_ge,

        /// <summary>
        /// "==".
        /// </summary>
        Op_eq,

        /// <summary>
        /// "!=".
        /// </summary>
        Op_ne,

        /// <summary>
        /// "**=".
        /// </summary>
        Dbl_mult_assign,

        /// <summary>
        /// "*=" .
        /// </summary>
        Op_mult_assign,

        /// <summary>
        /// "//=" .
        /// </summary>
        Dbl_div_assign,

        /// <summary>
        /// "/=".
        /// </summary>
        Op_div_assign,

        /// <summary>
        /// "%=".
        /// </summary>
        Op_mod_assign,

        /// <summary>
        /// "+=".
        /// </summary>
        Op_add_assign,

        /// <summary>
        /// "-=".
        /// </summary>
        Op_sub_assign,

        /// <summary>
        /// "->".
        /// </summary>
        Op_ptr,

        /// <summary>
        /// "<<=".
        /// </summary>
        Op_shift_left_assign,

        /// <summary>
        /// ">>=".
        /// </summary>
        Op_shift_right_assign,

        /// <summary>
        /// "&=".
        /// </summary>
        Op_and_assign,

        /// <summary>
        /// "^=".
        /// </summary>
        Op_xor_assign,

        /// <summary>
        /// "|=".
        /// </summary>
        Op_or_assign,

        /// <summary>
        /// "int".
        /// </summary>
        Int,

        /// <summary>
        /// "float".
        /// </summary>
        Float,

        /// <summary>
        /// "double".
        /// </summary>
        Double,

        /// <summary>
        /// "char".
        /// </summary>
        Char,

        /// <summary>
        /// "string".
        /// </summary>
        String,

        /// <summary>
        /// "bool".
        /// </summary>
        Bool,

        /// <summary>
        /// Integer literal.
        /// </summary>
        Integer_Literal,

        /// <summary>
        /// Float literal.
        /// </summary>
        Float_Literal,

        /// <summary>
        /// Double literal.
        /// </summary>
        Double_Literal,

        /// <summary>
        /// Imag literal.
        /// </summary>
        Imag_Literal,

        /// <summary>
        /// Character literal.
        /// </summary>
        Character_Literal,

        /// <summary>
        /// String literal.
        /// </summary>
        String_Literal,

        /// <summary>
        /// Byte literal.
        /// </summary>
        Byte_Literal,

        /// <summary>
        /// Identifier literal.
        /// </summary>
        Identifier_Literal,

        /// <summary>
        /// Method literal.
        /// </summary>
        Method_Literal,

        /// <summary>
        /// Type literal.
        /// </summary>
        Type_Literal,

        /// <summary>
        /// Comment literal.
        /// </summary>
        Comment_Literal,

        /// <summary>
        /// Whitespace literal.
        /// </summary>
        Whitespace_Literal,

        /// <summary>
        /// Custom identifier literal.
        /// </summary>
        CustomIdentifier_Literal,

        // Names the parser uses for the tokens above.
        Identifier_Qualified = CustomIdentifier_Literal,
        /// <summary>
        /// SingleLineComment_Literal and Identifier_Qualified (above) reuse the values of
        /// Comment_Literal and CustomIdentifier_Literal and take no slot of their own. A switch can
        /// name only one member of each pair as a case label, and ToString on those values may
        /// return either name, which can show in SyntaxError messages. Values are also used by
        /// position: GetLexerStyle treats Open_brace up to 86 (Op_or_assign as the members stand)
        /// as symbols, and PythonNodeType.Int to String copy the literal members' values, so
        /// inserting a member before Op_or_assign or before the literals moves both.
        /// </summary>
        SingleLineComment_Literal = Comment_Literal,
    }

    /// <summary>
    /// Represents node types.
    /// </summary>
    public enum PythonNodeType
    {
        /// <summary>
        /// None.
        /// </summary>
        None,

        /// <summary>
        /// Unit.
        /// </summary>
        Unit,

        /// <summary>
        /// UsingList.
        /// </summary>
        UsingList,

        /// <summary>
        /// Using.
        /// </summary>
        Using,

        /// <summary>
        /// UsingAlias.
        /// </summary>
        UsingAlias,

        /// <summary>
        /// Namespace.
        /// </summary>
        Namespace,

        /// <summary>
        /// Class.
        /// </summary>
        Class,

        /// <summary>
        /// Struct.
        /// </summary>
        Struct,

        /// <summary>
        /// Interface.
        /// </summary>
        Interface,

        /// <summary>
        /// Field.
        /// </summary>
        Field,

        /// <summary>
        /// LocalVariable.
        /// </summary>
        LocalVariable,

        /// <summary>
        /// Method.
        /// </summary>
        Method,

        /// <summary>
        /// Decorator.
        /// </summary>
        Decorator,

        /// <summary>
        /// Parameter.
        /// </summary>
        Parameter,

        /// <summary>
        /// ParameterList.
        /// </summary>
        ParameterList,

        /// <summary>
        /// LambdaExpression.
        /// </summary>
        LambdaExpression,

        /// <summary>
        /// LambdaParameter.
        /// </summary>
        LambdaParameter,

        /// <summary>
        /// LambdaParameterList.
        /// </summary>
        LambdaParameterList,

        /// <summary>
        /// Argument.
        /// </summary>
        Argument,

        /// <summary>
        /// ArgumentList.
        /// </summary>
        ArgumentList,

        /// <summary>
        /// VariableInitializer.
        /// </summary>
        VariableInitializer,

        /// <summary>
        /// Identifier.
        /// </summary>
        Identifier,

        /// <summary>
        /// Name.
        /// </summary>
        Name,

        /// <summary>
        /// Type.
        /// </summary>
        Type,

        /// <summary>
        /// TypeList.
        /// </summary>
        TypeList,

        /// <summary>
        /// TupleMembersList.
        /// </summary>
        TupleMembersList,

        /// <summary>
        /// TupleMember.
        /// </summary>
        TupleMember,

        /// <summary>
        /// BaseType.
        /// </summary>
        BaseType,

        /// <summary>
        /// Modifier.
        /// </summary>
        Modifier,

        /// <summary>
        /// Comment.
        /// </summary>
        Comment,

        /// <summary>
        /// AssignmentStatement.
        /// </summary>
        AssignmentStatement,

        /// <summary>
        /// IfStatement.
        /// </summary>
        IfStatement,

        /// <summary>
        /// ElseStatement.
        /// </summary>
        ElseStatement,

        /// <summary>
        /// WhileStatement.
        /// </summary>
        WhileStatement,

        /// <summary>
        /// ForStatement.
        /// </summary>
        ForStatement,

        /// <summary>
        /// ForConditionStatement.
        /// </summary>
        ForConditionStatement,

        /// <summary>
        /// ForInitializerStatement.
        /// </summary>
        ForInitializerStatement,

        /// <summary>
        /// AssertStatement.
        /// </summary>
        AssertStatement,

        /// <summary>
        /// BreakStatement.
        /// </summary>
        BreakStatement,

        /// <summary>
        /// ContinueStatement.
        /// </summary>
        ContinueStatement,

        /// <summary>
        /// ReturnStatement.
        /// </summary>
        ReturnStatement,

        /// <summary>
        /// TryStatement.
        /// </summary>
        TryStatement,

        /// <summary>
        /// CatchStatement.
        /// </summary>
        CatchStatement,

        /// <summary>
        /// FinallyStatement.
        /// </summary>
        FinallyStatement,

        /// <summary>
        /// BlockStatement.
        /// </summary>
        BlockStatement,

        /// <summary>
        /// ExpressionStatement.
        /// </summary>
        ExpressionStatement,

        /// <summary>
        /// PassStatement.
        /// </summary>
        PassStatement,

        /// <summary>
        /// DelStatement.
        /// </summary>
        DelStatement,

        /// <summary>
        /// PrintStatement.
        /// </summary>
        PrintStatement,

        /// <summary>
        /// YieldStatement.
        /// </summary>
        YieldStatement,

        /// <summary>
        /// RaiseStatement.
        /// </summary>
        RaiseStatement,

        /// <summary>
        /// GlobalStatement.
        /// </summary>
        GlobalStatement,

        /// <summary>
        /// ExecStatement.
        /// </summary>
        ExecStatement,

        /// <summary>
        /// ElseIfStatement.
        /// </summary>
        ElseIfStatement,

        /// <summary>
        /// WithStatement.
        /// </summary>
        WithStatement,

        /// <summary>
        /// WithStatementMember.
        /// </summary>
        WithStatementMember,

        /// <summary>
        /// Annotation.
        /// </summary>
        Annotation,

        /// <summary>
        /// Assignment.
        /// </summary>
        Assignment,

        /// <summary>
        /// ExpressionList.
        /// </summary>
        ExpressionList,

        /// <summary>
        /// Expression.
        /// </summary>
        Expression,

        /// <summary>
        /// KeyDatumList.
        /// </summary>
        KeyDatumList,

        /// <summary>
        /// KeyDatum.
        /// </summary>
        KeyDatum,

        /// <summary>
        /// ConditionalExpression.
        /// </summary>
        ConditionalExpression,

        /// <summary>
        /// AssignmentExpression.
        /// </summary>
        AssignmentExpression,

        /// <summary>
        /// ConditionalOrExpression.
        /// </summary>
        ConditionalOrExpression,

        /// <summary>
        /// ConditionalAndExpression.
        /// </summary>
        ConditionalAndExpression,

        /// <summary>
        /// InclusiveOrExpression.
        /// </summary>
        InclusiveOrExpression,

        /// <summary>
        /// ExclusiveOrExpression.
        /// </summary>
        ExclusiveOrExpression,

        /// <summary>
        /// AndExpression.
        /// </summary>
        AndExpression,

        /// <summary>
        /// NotExpression.
        /// </summary>
        NotExpression,

        /// <summary>
        /// EqualityExpression.
        /// </summary>
        EqualityExpression,

        /// <summary>
        /// RelationalExpression.
        /// </summary>
        RelationalExpression,

        /// <summary>
        /// AsIsExpression.
        /// </summary>
        AsIsExpression,

        /// <summary>
        /// InExpression.
        /// </summary>
        InExpression,

        /// <summary>
        /// ShiftExpression.
        /// </summary>
        ShiftExpression,

        /// <summary>
        /// AdditiveExpression.
        /// </summary>
        AdditiveExpression,

        /// <summary>
        /// MultiplicativeExpression.
        /// </summary>
        MultiplicativeExpression,

        /// <summary>
        /// PrefixedUnaryExpression.
        /// </summary>
        PrefixedUnaryExpression,

        /// <summary>
        /// PrimaryExpression.
        /// </summary>
        PrimaryExpression,

        /// <summary>
        /// AttributeRefExpression.
        /// </summary>
        AttributeRefExpression,

        /// <summary>
        /// SubscriptionExpression.
        /// </summary>
        SubscriptionExpression,

        /// <summary>
        /// SlicingExpression.
        /// </summary>
        SlicingExpression,

        /// <summary>
        /// SliceList.
        /// </summary>
        SliceList,

        /// <summary>
        /// SliceExpression.
        /// </summary>
        SliceExpression,

        /// <summary>
        /// InvocationExpression.
        /// </summary>
        InvocationExpression,

        /// <summary>
        /// ParenthesizedExpression.
        /// </summary>
        ParenthesizedExpression,

        /// <summary>
        /// ListDisplayExpression.
        /// </summary>
        ListDisplayExpression,

        /// <summary>
        /// DictDisplayExpression.
        /// </summary>
        DictDisplayExpression,

        /// <summary>
        /// SetDisplayExpression.
        /// </summary>
        SetDisplayExpression,

        /// <summary>
        /// StringConversionExpression.
        /// </summary>
        StringConversionExpression,

        /// <summary>
        /// YieldExpression.
        /// </summary>
        YieldExpression,

        /// <summary>
        /// MemberAccessExpression.
        /// </summary>
        MemberAccessExpression,

        // Other names for the kinds above, as the parser, the semantic model and the code explorer use them.
        Root = Unit, CompilationUnit = Unit,
        /// <summary>
        /// Aliases add names, not values; each line here, the Root line included, resolves to one
        /// of the kinds above. Enum.ToString on a value with several names may return any of them,
        /// so the members the parser turns into attribute names with ToString (Name, Type,
        /// Expression, Modifier, Annotation, Assignment) must stay without aliases.
        /// </summary>
        ImportStatement = UsingList, Import = UsingList,
        ImportKeyValue = Using, ImportExpressions = Using,
        ImportAliasKeyValue = UsingAlias, DottedName = UsingAlias,
        NamespaceDeclaration = Namespace,
        /// <summary>
        /// NamespaceDeclaration, ClassDeclaration, StructDeclaration and InterfaceDeclaration
        /// resolve to four distinct values (5, 6, 7 and 8), which the case labels in
        /// ParseDeclarationBody need; two labels with one value do not compile.
        /// </summary>
        ClassDeclaration = Class, ClassDef = Class, ClassStatement = Class,
        StructDeclaration = Struct, StructBody = Struct,
        InterfaceDeclaration = Interface, InterfaceBody = Interface,
        /// <summary>
        /// MakePrimaryExpressionListAsLocalVar retypes plain-name PrimaryExpression targets to
        /// LocalVariableExpression, so an assigned name ends up with the same kind as a declared
        /// LocalVariable.
        /// </summary>
        LocalVariableExpression = LocalVariable, VariableName = LocalVariable,
        MethodDeclaration = Method, Function = Method, FunctionStatement = Method,
        ParameterDeclaration = Parameter, MemberName = Parameter,
        Parameters = ParameterList, MemberNameList = ParameterList,
        LambdaFunction = LambdaExpression,
        TypedParameter = LambdaParameter,
        LambdaParameters = LambdaParameterList,
        ArgList = ArgumentList,
        LocalVariableDeclaration = VariableInitializer,
        QualifiedIdentifier = Identifier,
        /// <summary>
        /// InheritanceSpecifierList is the node ParseBaseSpecifierList puts under a class for the
        /// parenthesized list after its name; each base in it is an InheritanceSpecifier
        /// (BaseType).
        /// </summary>
        InheritanceSpecifierList = TypeList, BaseClassList = TypeList, ClassBases = TypeList,
        /// <summary>
        /// TryParseTupleExpression builds TupleDeclaration nodes for '(a, b)'; their items are
        /// TupleMember nodes (ValueName below).
        /// </summary>
        TupleDeclaration = TupleMembersList, TupleExpression = TupleMembersList, TupleFreeVariables = TupleMembersList,
        ValueName = TupleMember,
        InheritanceSpecifier = BaseType,
        /// <summary>
        /// TryParseAssignmentStatement creates nodes of this value for every assignment form:
        /// plain, chained, augmented and annotated.
        /// </summary>
        X_Assignment = AssignmentStatement, VariableDeclaratorStatement = AssignmentStatement,
        BranchStatement = IfStatement,
        Statement = TryStatement,
        /// <summary>
        /// InForInitializer tests for this value to keep 'in' from being parsed as an operator
        /// inside a for target.
        /// </summary>
        ForInitializer = ForInitializerStatement, ForTargetList = ForInitializerStatement,
        ExceptStatement = CatchStatement,
        /// <summary>
        /// ParseBlockStatement wraps a def body in a node of this value; its position is the ':' of
        /// the header.
        /// </summary>
        MethodBody = BlockStatement, Suite = BlockStatement, ScopeStatement = BlockStatement,
        WithItem = WithStatementMember,
        /// <summary>
        /// ExpressionList is both the target list of an assignment and the comma list
        /// ParseStatementExpressionList builds; InForInitializer steps over one of these to reach a
        /// ForInitializer.
        /// </summary>
        GlobalVariableList = ExpressionList, VariableDeclaratorList = ExpressionList,
        OrExpression = ConditionalOrExpression, LogicalOrExpression = ConditionalOrExpression,
        BitwiseOrExpression = InclusiveOrExpression,
        BitwiseXorExpression = ExclusiveOrExpression,
        LogicalAndExpression = AndExpression,
        LogicalNotExpression = NotExpression,
        NotEquivalentExpression = EqualityExpression,
        RelationalOpExpression = RelationalExpression,
        /// <summary>
        /// ParseRelationalExpression builds these for 'is' and names the node 'is not' when 'not'
        /// follows.
        /// </summary>
        IsExpression = AsIsExpression,
        UnaryOpExpression = PrefixedUnaryExpression,
        /// <summary>
        /// Literals, names and strings all become PrimaryExpression nodes; only the non-name ones
        /// carry a 'Type Specifier' attribute holding their lexer token.
        /// </summary>
        Literal = PrimaryExpression,
        Attribute = AttributeRefExpression,
        ElementAccess = SubscriptionExpression,
        /// <summary>
        /// TryParseSlicing starts every '[...]' as IndexedExpression and changes it to
        /// SubscriptionExpression when no item has ':' or '...'.
        /// </summary>
        IndexedExpression = SlicingExpression,
        Call = InvocationExpression,
        ParensExpression = ParenthesizedExpression,
        ListExpression = ListDisplayExpression,
        SetExpression = DictDisplayExpression, // the parser's "{a, b}" (a set; "{a: b}" it calls MapDisplayExpression)
        /// <summary>
        /// Used for a parenthesized '(yield ...)' and for 'x = yield ...'; ParseYieldExpression
        /// fills the node.
        /// </summary>
        DynamicTypeDeclaration = YieldExpression,

        // Literal types: the parser keeps a literal's lexer token as its "Type Specifier".
        Int = (int)PythonLexerToken.Integer_Literal,
        /// <summary>
        /// Int above and these four copy the lexer values 93, 94, 95, 97 and 98 as PythonLexerToken
        /// stands, the same numbers ParseSimpleExpression stores in 'Type Specifier'. They lie
        /// between MemberAccessExpression (91) and Block (110): a second kind appended after
        /// MemberAccessExpression would get 93 and share Int's value.
        /// </summary>
        Float = (int)PythonLexerToken.Float_Literal,
        Double = (int)PythonLexerToken.Double_Literal,
        Char = (int)PythonLexerToken.Character_Literal,
        String = (int)PythonLexerToken.String_Literal,

        // Kinds of their own (the parser emits only MapDisplayExpression and BitwiseAndExpression of these).
        Block = 110,
        /// <summary>
        /// Block above is pinned at 110, clear of the literal values, so these kinds keep their
        /// numbers when lexer members change: Const is 111, BitwiseAndExpression 112,
        /// MapDisplayExpression 113.
        /// </summary>
        Const,
        /// <summary>
        /// ParseAndExpression builds these for '&amp;'.
        /// </summary>
        BitwiseAndExpression,
        /// <summary>
        /// ParseDictDisplayExpression switches a '{...}' node to this kind when its first item has
        /// the form 'key: value'.
        /// </summary>
        MapDisplayExpression,
        DictGeneratorExpression = MapDisplayExpression,
        /// <summary>
        /// Pinned at 114, the value right after MapDisplayExpression; the DictGeneratorExpression
        /// alias above takes no slot, so the explicit value equals the one counting would give.
        /// </summary>
        Boolean = 114,
        ClassDefn,
        ModuleAndMembers,
        PowerExpression,
        SuperReference,
        ThisReference,
        VariableList,
        X_ElementAccess,
    }
}
