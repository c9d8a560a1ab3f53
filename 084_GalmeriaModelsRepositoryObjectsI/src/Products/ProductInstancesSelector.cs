/*
 * Selects product instances from several root trees. Each root is walked in preorder through its
 * read-only view. Every visited node that is a read-write product instance and passes the
 * predicate is appended in visit order, with no check for duplicates.
 */
using System;
using System.Collections.Generic;
using Galmeria.ModelsRepository.Families;
using Galmeria.ModelsRepository.Implementation.Products;
using Galmeria.ModelsRepository.Products;
using Guard;


namespace Galmeria.ModelsRepository.Objects.Implementation.Products
{
    /// <summary>
    /// Класс обеспечивающий выборку экземпляров продукции.
    /// </summary>
    internal static class ProductInstancesSelector
    {
 
        /// <summary>
        /// Производит выборку в соответствии с заданной селектирующей функцией.
        /// </summary>
        /// <param name="rootInstances">Корневые компоненты.</param>    
        /// <param name="selectPredicate">Функция выборки.</param>
        /// <param name="inherit">Пересекать вложенные компоненты.</param>
        public static List<IProductInstance> Select(IEnumerable<IProductInstance> rootInstances, Predicate<IReadOnlyProductInstance> selectPredicate, bool inherit)
        {
            Guard.ThrowIf.Argument.IsNull(rootInstances, nameof(rootInstances));
            Guard.ThrowIf.Argument.IsNull(selectPredicate, nameof(selectPredicate));


            var selected = new List<IProductInstance>();

            var traverser = new ProductTraverser();

            foreach (var productInstance in rootInstances)
            { 
                traverser.PreorderTraversal(productInstance.AsReadOnly(),node =>{ 

                    // The predicate sees the read-only view, while the list keeps the read-write
                    // instance.
                    if(node is IProductInstance instance  && selectPredicate(instance.AsReadOnly()) ){ 
                        selected.Add(instance);
                    }

                    // With inherit false, the callback skips nested nodes right after testing the
                    // root, so only roots can be selected: three roots yield at most three
                    // results.
                    if(!inherit){
                        return PreOrderTraverseControlFlowStatement.SkipCurrentWithNestedNodes;
                    }

                    return PreOrderTraverseControlFlowStatement.VisitNestedNodes;
                });

            }

            return selected;

        }
    }
}
