/*
 * Holds the state for parsing one expression: its text, its expected type, the context, and the
 * declared parameters keyed by name. The TryGet methods look a name up among the parameters or the
 * context's reference types and identifiers. Each successful lookup is also recorded in a set, so
 * the GetUsed methods report only what has been found so far and should be read after resolving
 * finishes. FindMethods filters the context's methods by name and records nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DynamicExpresso;

namespace ExpressionScopes
{
    internal class ParameterScope
    {
        /// <summary>
        /// Keyed with the comparer the context supplies, so whether two names collide depends on
        /// that comparer.
        /// </summary>
        private readonly Dictionary<string, Parameter> parametersByName;
        /// <summary>
        /// Filled by TryGetParameter; being a set, a parameter looked up many times appears once.
        /// </summary>
        private readonly HashSet<Parameter> parametersUsed;
        private readonly HashSet<ReferenceType> refTypesUsed;
        private readonly HashSet<Identifier> identifiersUsed;
        private ExpressionContext context;
        private string expression;
        private Type expressionType;

        public ParameterScope(string expression, ExpressionContext context, Type expressionType, IEnumerable<Parameter> parameters)
        {
            parametersUsed = new HashSet<Parameter>();
            refTypesUsed = new HashSet<ReferenceType>();
            identifiersUsed = new HashSet<Identifier>();

            SetExpressionText(expression);
            SetExpressionType(expressionType);
            SetContext(context);

            // Built after the text, type and context are stored; if a name repeats, the
            // constructor throws and no scope is returned.
            this.parametersByName = new Dictionary<string, Parameter>(context.CaseInsensitive());
            foreach (var parameter in parameters)
            {
                try
                {
                    this.parametersByName.Add(parameter.Name, parameter);
                }
                catch (ArgumentException)
                {
                    // Dictionary.Add raises ArgumentException on a repeated key, which is rethrown
                    // as DuplicateParameterException carrying the later parameter's name.
                    throw new DuplicateParameterException(parameter.Name);
                }
            }
        }

        public ExpressionContext GetContext()
        {
            return context;
        }

        private void SetContext(ExpressionContext value)
        {
            context = value;
        }

        public string GetExpressionText()
        {
            return expression;
        }

        private void SetExpressionText(string value)
        {
            expression = value;
        }

        public Type GetExpressionType()
        {
            return expressionType;
        }

        private void SetExpressionType(Type value)
        {
            expressionType = value;
        }

        public IEnumerable<Parameter> GetParameters()
        {
            return parametersByName.Values;
        }

        public IEnumerable<Parameter> GetUsedParameters()
        {
            return parametersUsed;
        }

        public IEnumerable<ReferenceType> GetUsedReferenceTypes()
        {
            return refTypesUsed;
        }

        public IEnumerable<Identifier> GetUsedIdentifiers()
        {
            return identifiersUsed;
        }

        public bool TryGetReferenceType(string id, out Type type)
        {
            ReferenceType refType;
            // A hit yields the type and marks it used; a miss sets type to null and records
            // nothing.
            if (GetContext().ReferenceTypes().TryGetValue(id, out refType))
            {
                refTypesUsed.Add(refType);
                type = refType.Type;
                return true;
            }

            type = null;
            return false;
        }

        public bool TryGetIdentifier(string id, out System.Linq.Expressions.Expression expression)
        {
            Identifier identifier;
            if (GetContext().Identifiers().TryGetValue(id, out identifier))
            {
                identifiersUsed.Add(identifier);
                expression = identifier.Expression;
                return true;
            }

            expression = null;
            return false;
        }

        public bool TryGetParameter(string paramName, out System.Linq.Expressions.ParameterExpression parameter)
        {
            Parameter param;
            // The name is matched under the dictionary's comparer, and a hit is added to
            // parametersUsed.
            if (parametersByName.TryGetValue(paramName, out param))
            {
                parametersUsed.Add(param);
                parameter = param.Expression;

                return true;
            }

            parameter = null;
            return false;
        }

        public IEnumerable<MethodInfo> FindMethods(string methodName)
        {
            // String == is ordinal, so unlike parameter lookup this match is always
            // case-sensitive, and every overload sharing the name is returned.
            return ((IEnumerable<MethodInfo>)GetContext().Methods()).Where(p => p.Name == methodName);
        }
    }
}
