using Galmeria.Common.Nets;

namespace Galmeria.Common.Nets
{
    /// <summary>
    /// Depth-first walk marking loops; call Node.resetIterMarkers before Start, or nodes visited in
    /// an earlier pass are treated as already visited.
    /// </summary>
    public class DfsIterator
    {
        public DfsIterator()
        {
        }

        /*
         * Запускает обход схемы
         */
        protected void Start(Node device)
        {
            /*Список посещенных нодов*/
            Nodes prevNodes = new Nodes();
            /*Обходим*/
            Nodes searchNodes;
            // The empty edge has no Source, so getNextNodes skips no neighbour at the starting
            // node.
            DoNetNode(device, new Edge(), prevNodes, out searchNodes);
        }

        /*
         * Для переопределения в потомках, перед итэратом
         */
        protected virtual void DoNetNodeBefore(Node node)
        {
        }

        /*
         * Для переопределения в потомках, после итэрата
         */
        protected virtual void DoNetNodeAfter(Node node)
        {
        }

        /*
         * Основная процедура итэрата
         */
        protected virtual void DoNetNode(Node node, Edge prevEdge, Nodes prevNodes, out Nodes searchNodes)
        {
            searchNodes = new Nodes();

            /*Если этот нод уже посетили - уходим*/
            if (node.IterMarker)
                return;

            /*Помечаем как посещенный*/
            node.setIterMarker();

            /*Пометка о том, что нод может являтьца узлом замыкания*/
            node.IsLoop = false;

            /*Вызов потомка*/
            DoNetNodeBefore(node);

            /*Список смежных нодов и связных рёбер*/
            Edges nextEdges = getNextNodes(node, prevEdge);

            /*Добавляем что бы в другом экземпляре можно было проверить есть ли их текущего нода*/
            prevNodes.Add(node);

            foreach (Edge edge in nextEdges)
            {
                /*Добавляем ребро, если ребра к этому нод не добавлены, если добавлены значит
                 * ребро было добавлено с противоположного нода*/
                if (!edge.Target.IterMarker || !edge.Target.Edges.isEdge(node))
                    node.Edges.Add(edge);

                /*Если нод посещен, то обратной связи нет, однако нод является частью
                 * обратной связи, например обратная связь от 1 до 2 и обратно 
                 *
                 * 1           2
                 *
                 * Нод 2 находится в обратной связи
                 * Да и родительский нод 1 находится в обратной связи.
                 */
                if (edge.Target.IterMarker)
                {
                    /*Обозначить ребро*/
                    edge.IsCyclic = true;

                    /*Обозначить: что это начало обратной связи, 
                     * если у посещенного нода уже есть рёбра.
                     * */
                    bool isHasOcc = false;
                    // A visited node already holding edges has been fully expanded, so reaching it
                    // again closes a feedback path.
                    isHasOcc = edge.Target.Edges.Count > 0;

                    if (isHasOcc)
                    {
                        edge.IsLoop = true;

                        edge.Target.IsLoop = true;
                        edge.Source.IsLoop = true;

                        // The target is passed up so that ancestors still on the path can detect
                        // they are inside this loop.
                        searchNodes.Add(edge.Target);
                    }
                }
                else
                {
                    /*Делаем связку обратную от нода к предыдущему ребру.
                     * По этой связки мы пойдем дальше и найдем там другую обратную связь
                     * */
                    edge.Target.prevStep = edge;

                    // Nodes found by deeper levels; each one still on the current path marks this
                    // edge as part of the loop.
                    Nodes loops;

                    /*Обходим нод*/
                    DoNetNode(edge.Target, edge, prevNodes, out loops);

                    /*Проходим по всем нодам перебираем*/
                    foreach (Node inode in loops)
                    {
                        /*Если в списке посещенных нодов есть запрашиваемый нод, то мы нашли 
                         * обратную связь - как здесь:
                         * 
                         *  1           2
                         * ---------   ---------
                         *   3
                         * 
                         * Иными словами - если в найденном нами наборе в нодах уже есть BadDevice нод,
                         * то возможно существует обратная связь. */

                        if (prevNodes.isNode(inode))
                        {
                            edge.IsLoop = true;

                            edge.Target.IsLoop = true;
                            edge.Source.IsLoop = true;
                        }

                        /*Если не совпадают, да и в принципе нид его туда добовлять - это не логично. - это из схемы devices1*/
                        if (inode != node)
                            searchNodes.Add(inode);
                    }
                }
            }

            /*При уничтожении нужно удалить последний элемент - что бы не было циклов*/
            prevNodes.RemLast();

            /*Вызов потомка*/
            DoNetNodeAfter(node);
        }

        protected virtual Edges getNextNodes(Node node, Edge prevEdge)
        {
            /*Очистка - ибо в них могли остаться ссылки на вершины которые в данный момент не существуют*/
            Edges edges = new Edges();
            
            // Edges from an earlier pass are dropped here, so Edges only holds this pass's
            // results.
            node.Edges.Clear();

            /*Формирование рёбер*/
            foreach (Node nextNode in node.Nodes)
                if (nextNode != prevEdge.Source)
                {
                    Edge edge = new Edge();
                    edge.Source = node;
                    edge.Target = nextNode;
                    edges.Add(edge);
                }
            
            return edges;
        }
    }
}
