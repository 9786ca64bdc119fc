-- Data of the example environment sales.xml (a SQLite database the build makes with the sqlite3 shell).
-- Generated rows keep the repository small: 100 customers, 20 products, 400 orders.
create table customers (id integer primary key, name varchar(40), region varchar(10), city varchar(30));
create table products (id integer primary key, name varchar(40), category varchar(20), price double);
create table orders (id integer primary key, customer_id integer references customers(id),
                     product_id integer references products(id), order_date date, quantity integer);
with recursive n(i) as (select 1 union all select i + 1 from n where i < 400)
insert into customers select i, 'Customer ' || i,
       case i % 4 when 0 then 'North' when 1 then 'South' when 2 then 'East' else 'West' end,
       case i % 5 when 0 then 'Springfield' when 1 then 'Riverton' when 2 then 'Lakeside' when 3 then 'Hillview' else 'Fairport' end
  from n where i <= 100;
with recursive n(i) as (select 1 union all select i + 1 from n where i < 20)
insert into products select i, 'Product ' || i,
       case i % 3 when 0 then 'Tools' when 1 then 'Garden' else 'Kitchen' end, round(5 + i * 2.5, 2) from n;
with recursive n(i) as (select 1 union all select i + 1 from n where i < 400)
insert into orders select i, (i * 7) % 100 + 1, (i * 3) % 20 + 1, date('2024-01-01', '+' || (i % 365) || ' days'), i % 5 + 1 from n;
