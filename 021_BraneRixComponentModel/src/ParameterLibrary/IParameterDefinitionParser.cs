/*
 * Turns a string definition, read against a parameter set, into a workspace parameter.
 */
using System;
using BraneRix.ComponentModel;

namespace BraneRix.ComponentModel.ParameterLibrary
{
    public interface IParameterDefinitionParser 
    {
        IWorkspaceParameter Parse(IParameters parameters, String definition);    
    }
}
