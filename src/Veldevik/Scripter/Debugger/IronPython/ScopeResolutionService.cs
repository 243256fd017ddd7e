/*
 * Answers the debugger's scope queries for IronPython scripts, holding the debugger given at
 * construction. Only relative file path resolution does real work, delegating to
 * ScriptFilePathService with the debugger's current script source. Method name lookup yields null,
 * Reset does nothing, and the type-related queries throw NotSupportedException.
 */
using System;
using System.Drawing;
using System.Collections.Generic;

namespace Veldevik.Scripter.Debugger.IronPython
{
    internal class ScopeResolutionService : IScopeResolutionService
    {
        private IScriptDebugger debugger;

        public ScopeResolutionService(IScriptDebugger debugger)
        {
            this.debugger = debugger;
        }

        public void Reset()
        {
        }

        public string GetMethodName(
            string fileName,
            Point position,
            IList<string> parameters,
            bool includeParamNames = true,
            bool includeParamTypes = true)
        {
            // Returns null for every file, position and parameter list, so callers get no method
            // name.
            return null;
        }

        public virtual string GetRelativeFilePath(string fileName)
        {
            // When the debugger or its ScriptRun is null, a null script source is passed on.
            return ScriptFilePathService.GetRelativeFilePath(debugger?.ScriptRun?.ScriptSource, fileName);
        }

        public string[] GetDirectlyAvailableTypePrefixes(string fileName, Point position)
        {
            throw new NotSupportedException();
        }

        public string GetEnclosingTypeName(string fileName, Point position)
        {
            throw new NotSupportedException();
        }

        public string[] GetUsingStaticTypeNames(string fileName)
        {
            throw new NotSupportedException();
        }
    }
}
