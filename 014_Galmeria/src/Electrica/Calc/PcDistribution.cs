/*
 * Holds a set of consumer records as the children of a result node and never adds a second record
 * with a ConsumerId that is already present. AddConsumers runs each item through the same check.
 * The node reports itself visible only while it has at least one child.
 */
using System;
using System.Collections.Generic;
using Galmeria.CAE;

namespace Galmeria.Electrica.Calc
{
    public class PcDistribution : PcResult
    {
        public PcDistribution()
        {
            this.Text = "Распределительная/групповая сеть";
        }
        public void AddConsumer(ConsumerData consumerData)
        {
            // Linear scan over the current children: a record whose ConsumerId matches an existing
            // one is dropped silently, and the first one added stays.
            foreach (ConsumerData item in Children )
            {
                if (item.ConsumerId == consumerData.ConsumerId)
                    return;
            }
            Children.Add(consumerData);
        }
        public void AddConsumers(IEnumerable<ConsumerData> consumerDataList)
        {
            foreach (ConsumerData consumerData in consumerDataList)
            {
                AddConsumer(consumerData);
            }
        }
        internal void Clear()
        {
            Children.Clear();
        }
        public override bool IsVisible
        {
            get
            {
                if (Children.Count > 0)
                    return true;
                return false;
            }
        }
        public override Enum Image
        {
            get
            {
                return Galmeria.ObjectLib.WireCommon.Images.DistributionNet;
            }
        }
    }
}
